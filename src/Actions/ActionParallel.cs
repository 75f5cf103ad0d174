/*
 * Ticks every child once, in the order added, on each of its own updates. It is done only in a
 * tick where every child reports done.
 */
using System.Collections.Generic;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// Runs its actions together; done when all of them are.
    /// </summary>
    public class ActionParallel : ActionBase
    {
        private readonly List<ActionBase> m_LAction = new List<ActionBase>();

        public void AddAction( ActionBase _action )
        {
            m_LAction.Add( _action );
        }

        protected override void OnUpdate()
        {
            // Starts true and is ANDed with each child, so with no children the action ends on its
            // first update.
            m_IsDone = true;
            foreach( ActionBase action in m_LAction )
            {
                action.Update();
                m_IsDone &= action.IsDone();
            }
        }
    }
}
