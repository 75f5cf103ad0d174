/*
 * While interacting, only OnInteractDone is answered, and it returns to Idle. Every other event,
 * including a new interaction, leaves the state unchanged.
 */
namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    public class CharacterBehaviourStateInteract : CharacterBehaviourState
    {
        public override bool OnEvent( BehaviorEvent _evt, out CharacterBehaviour.StateName _next )
        {
            switch( _evt.GetName() )
            {
            case BehaviorEvent.Name.OnInteractDone:
                _next = CharacterBehaviour.StateName.Idle;
                return true;
            default:
                _next = CharacterBehaviour.StateName.Interact;
                return false;
            }
        }
    }
}
