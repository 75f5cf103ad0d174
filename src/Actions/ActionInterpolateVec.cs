/*
 * Eases a vector by driving an inner 0-to-1 ActionInterpolate and scaling the from-to difference
 * by its current value. The inner action holds the timing, the equation and the done callback.
 */
using System;
using UnityEngine;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// The vector form of ActionInterpolate, over the same eased progress; raises m_UpdateValue
    /// each step.
    /// </summary>
    public class ActionInterpolateVec : ActionBase
    {
        public event Action m_UpdateValue;

        private readonly ActionInterpolate m_Progress;
        private readonly Vector3 m_From;
        private readonly Vector3 m_To;

        public ActionInterpolateVec( InterpolationUtility.Equations _eq, Vector3 _from, Vector3 _to, float _duration, Action _onDone )
        {
            m_From = _from;
            m_To = _to;
            // The inner action starts its clock on this action's first tick, not here.
            m_Progress = new ActionInterpolate( _eq, 0, 1, _duration, _onDone );
            m_Progress.updateValueCallback += () => m_UpdateValue?.Invoke();
        }

        public Vector3 GetValue()
        {
            // With from (0,0,0), to (4,2,0) and progress 0.25, this returns (1,0.5,0).
            return m_From + ( m_To - m_From ) * m_Progress.GetValue();
        }

        protected override void OnUpdate()
        {
            m_Progress.Update();
            // This action ends in the same tick as the inner one.
            m_IsDone = m_Progress.IsDone();
        }
    }
}
