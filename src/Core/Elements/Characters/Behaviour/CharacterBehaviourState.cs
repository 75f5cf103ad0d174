namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    public abstract class CharacterBehaviourState
    {
        public virtual void Enter() { }

        public virtual void Leave() { }

        public virtual void Update() { }

        /// <summary>
        /// True, with the state to go to, when this state answers the event.
        /// </summary>
        public abstract bool OnEvent( BehaviorEvent _evt, out CharacterBehaviour.StateName _next );
    }
}
