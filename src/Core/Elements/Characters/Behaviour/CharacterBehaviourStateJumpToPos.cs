/*
 * During a jump to a position, only OnJumpMoveDone is answered, and it sends the character back to
 * Idle. Other events are ignored until the move ends.
 */
namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    public class CharacterBehaviourStateJumpToPos : CharacterBehaviourState
    {
        public override bool OnEvent( BehaviorEvent _evt, out CharacterBehaviour.StateName _next )
        {
            switch( _evt.GetName() )
            {
            case BehaviorEvent.Name.OnJumpMoveDone:
                _next = CharacterBehaviour.StateName.Idle;
                return true;
            default:
                _next = CharacterBehaviour.StateName.JumpToPos;
                return false;
            }
        }
    }
}
