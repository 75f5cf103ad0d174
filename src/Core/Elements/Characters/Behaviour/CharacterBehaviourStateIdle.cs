/*
 * Idle is the hub state. Falling asleep goes to Sleeping, an interaction goes to Interact, and
 * each jump event goes to its jump state. Any other event is ignored and the character stays Idle.
 */
namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    public class CharacterBehaviourStateIdle : CharacterBehaviourState
    {
        public override bool OnEvent( BehaviorEvent _evt, out CharacterBehaviour.StateName _next )
        {
            switch( _evt.GetName() )
            {
            case BehaviorEvent.Name.OnFallAsleep:
                _next = CharacterBehaviour.StateName.Sleeping;
                return true;
            case BehaviorEvent.Name.OnInteract:
                _next = CharacterBehaviour.StateName.Interact;
                return true;
            case BehaviorEvent.Name.OnJumpToPos:
                _next = CharacterBehaviour.StateName.JumpToPos;
                return true;
            case BehaviorEvent.Name.OnStartJumpWin:
                _next = CharacterBehaviour.StateName.JumpWin;
                return true;
            // Returning false keeps CharacterBehaviour in the current state, so this _next is
            // never used.
            default:
                _next = CharacterBehaviour.StateName.Idle;
                return false;
            }
        }
    }
}
