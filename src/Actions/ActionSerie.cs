using System.Collections.Generic;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// Runs its actions one after another; the next starts in the tick where the previous ends.
    /// </summary>
    public class ActionSerie : ActionBase
    {
        private readonly List<ActionBase> m_LAction = new List<ActionBase>();
        private int m_Index;

        public void AddAction( ActionBase _action )
        {
            m_LAction.Add( _action );
        }

        protected override void OnUpdate()
        {
            while( m_Index < m_LAction.Count )
            {
                m_LAction[m_Index].Update();
                if( !m_LAction[m_Index].IsDone() ) return;
                m_Index++;
            }
            m_IsDone = true;
        }
    }
}
