/*
 * Eases a float from a start value to an end value over a duration. On each tick it recomputes the
 * value from elapsed time and the chosen equation, then tells listeners, and calls the done
 * callback once at the end.
 */
using System;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// Goes from _from to _to over _duration seconds along the equation, raising
    /// updateValueCallback each step. The last step gives exactly _to.
    /// </summary>
    public class ActionInterpolate : ActionBase
    {
        public event Action updateValueCallback;

        private readonly InterpolationUtility.Equations m_Equation;
        private readonly float m_From;
        private readonly float m_To;
        private readonly float m_Duration;
        private readonly Action m_OnDone;
        private float m_Value;

        public ActionInterpolate( InterpolationUtility.Equations _eq, float _from, float _to, float _duration, Action _onDone )
        {
            m_Equation = _eq;
            // GetValue gives the start value until the first tick.
            m_From = m_Value = _from;
            m_To = _to;
            m_Duration = _duration;
            m_OnDone = _onDone;
        }

        public float GetValue() { return m_Value; }

        protected override void OnUpdate()
        {
            float t = Progress( m_Duration );
            // On the last step the value snaps to m_To. Otherwise, from 2 to 10 with an eased
            // share of 0.5, the value is 6.
            m_Value = m_IsDone ? m_To : m_From + ( m_To - m_From ) * InterpolationUtility.Evaluate( m_Equation, t );
            updateValueCallback?.Invoke();
            // Listeners see the final value before m_OnDone runs.
            if( m_IsDone ) m_OnDone?.Invoke();
        }
    }
}
