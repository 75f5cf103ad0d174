using System.Collections.Generic;

namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    /// <summary>
    /// A state machine over the added states. Events go to the current state, which may name the
    /// state to go to.
    /// </summary>
    public class CharacterBehaviour
    {
        public enum StateName { Sleeping, Idle, Interact, JumpToPos, JumpWin }

        private readonly Dictionary<StateName, CharacterBehaviourState> m_DState = new Dictionary<StateName, CharacterBehaviourState>();
        private CharacterBehaviourState m_CurrentState;
        private StateName m_CurrentStateName;

        public void AddState( StateName _name, CharacterBehaviourState _state )
        {
            m_DState[_name] = _state;
        }

        /// <summary>
        /// A name that was not added changes nothing.
        /// </summary>
        public void GoToState( StateName _name )
        {
            if( !m_DState.TryGetValue( _name, out CharacterBehaviourState state ) ) return;
            m_CurrentState?.Leave();
            m_CurrentState = state;
            m_CurrentStateName = _name;
            m_CurrentState.Enter();
        }

        public StateName GetCurrentStateName() { return m_CurrentStateName; }

        public void Update()
        {
            m_CurrentState?.Update();
        }

        public void OnEvent( BehaviorEvent _evt )
        {
            if( m_CurrentState != null && m_CurrentState.OnEvent( _evt, out StateName next ) ) GoToState( next );
        }
    }
}
