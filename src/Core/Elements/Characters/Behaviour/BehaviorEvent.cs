/*
 * Wraps a single behaviour event name in an object. The name is fixed when the object is built and
 * is read back through GetName.
 */
namespace TalreLin.Geometry.Core.Elements.Characters.Behaviour
{
    public class BehaviorEvent
    {
        public enum Name
        {
            OnGoIdle		    = 0,
            OnFallAsleep        = 1,
            OnInteract          = 2,
            OnTouched           = 3,
            OnEyeMoveDone       = 4,
            OnBoingFinished     = 5,
            OnInteractDone      = 6,
            OnJumpToPos         = 7,
            OnStartJumpWin      = 8,
            OnJumpMoveDone      = 9,
        }
        
        /// <summary>
        /// It is readonly, so an event's name cannot change after construction.
        /// </summary>
        readonly private BehaviorEvent.Name m_Name;

        public BehaviorEvent.Name GetName() { return m_Name; }

        public BehaviorEvent( Name _Name )
        {
            m_Name = _Name;
        }
    }
}
