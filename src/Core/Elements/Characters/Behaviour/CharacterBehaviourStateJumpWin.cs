/*
 * The win jump ends as the position jump does: OnJumpMoveDone returns to Idle. Touches,
 * interactions and fall-asleep are ignored meanwhile.
 */
namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    public class CharacterBehaviourStateJumpWin : CharacterBehaviourState
    {
        public override bool OnEvent( BehaviorEvent _evt, out CharacterBehaviour.StateName _next )
        {
            switch( _evt.GetName() )
            {
            case BehaviorEvent.Name.OnJumpMoveDone:
                _next = CharacterBehaviour.StateName.Idle;
                return true;
            default:
                _next = CharacterBehaviour.StateName.JumpWin;
                return false;
            }
        }
    }
}
