/*
 * A sleeping character wakes to Idle on a touch, an interaction or OnGoIdle. An interaction
 * therefore wakes it but does not start Interact directly.
 */
namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    public class CharacterBehaviourStateSleep : CharacterBehaviourState
    {
        public override bool OnEvent( BehaviorEvent _evt, out CharacterBehaviour.StateName _next )
        {
            switch( _evt.GetName() )
            {
            case BehaviorEvent.Name.OnTouched:
            case BehaviorEvent.Name.OnInteract:
            case BehaviorEvent.Name.OnGoIdle:
                _next = CharacterBehaviour.StateName.Idle;
                return true;
            default:
                _next = CharacterBehaviour.StateName.Sleeping;
                return false;
            }
        }
    }
}
