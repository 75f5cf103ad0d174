using System.Collections.Generic;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// Runs the added actions, once started, and drops each when it is done.
    /// </summary>
    public class ActionManager
    {
        private readonly List<ActionBase> m_LAction = new List<ActionBase>();
        private bool m_IsRunning;

        public void Start()
        {
            m_IsRunning = true;
        }

        public void Add( ActionBase _action )
        {
            m_LAction.Add( _action );
        }

        public void Update()
        {
            if( !m_IsRunning ) return;
            foreach( ActionBase action in m_LAction.ToArray() ) action.Update();
            m_LAction.RemoveAll( a => a.IsDone() );
        }

        public void FixedUpdate()
        {
            Update();
        }
    }
}
