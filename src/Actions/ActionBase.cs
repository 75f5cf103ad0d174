using UnityEngine;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// Starts on its first Update and runs until done. Timed actions measure Time.time from their
    /// start, so extra ticks in a frame change nothing.
    /// </summary>
    public abstract class ActionBase
    {
        protected bool m_IsStarted;
        protected bool m_IsDone;
        protected float m_StartTime;

        public bool IsDone() { return m_IsDone; }

        public void Update()
        {
            if( m_IsDone ) return;
            if( !m_IsStarted )
            {
                m_IsStarted = true;
                m_StartTime = Time.time;
                OnStart();
            }
            if( !m_IsDone ) OnUpdate();
        }

        protected virtual void OnStart() { }

        protected virtual void OnUpdate() { }

        /// <summary>
        /// Elapsed share of _duration, 0 to 1; reaching 1 ends the action.
        /// </summary>
        protected float Progress( float _duration )
        {
            float t = _duration > 0 ? Mathf.Clamp01( ( Time.time - m_StartTime ) / _duration ) : 1;
            m_IsDone = t >= 1;
            return t;
        }
    }
}
