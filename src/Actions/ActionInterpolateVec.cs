using System;
using UnityEngine;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// The vector form of ActionInterpolate; raises m_UpdateValue each step.
    /// </summary>
    public class ActionInterpolateVec : ActionBase
    {
        public event Action m_UpdateValue;

        private readonly InterpolationUtility.Equations m_Equation;
        private readonly Vector3 m_From;
        private readonly Vector3 m_To;
        private readonly float m_Duration;
        private readonly Action m_OnDone;
        private Vector3 m_Value;

        public ActionInterpolateVec( InterpolationUtility.Equations _eq, Vector3 _from, Vector3 _to, float _duration, Action _onDone )
        {
            m_Equation = _eq;
            m_From = m_Value = _from;
            m_To = _to;
            m_Duration = _duration;
            m_OnDone = _onDone;
        }

        public Vector3 GetValue() { return m_Value; }

        protected override void OnUpdate()
        {
            float t = Progress( m_Duration );
            m_Value = m_IsDone ? m_To : m_From + ( m_To - m_From ) * InterpolationUtility.Evaluate( m_Equation, t );
            m_UpdateValue?.Invoke();
            if( m_IsDone ) m_OnDone?.Invoke();
        }
    }
}
