using System;

namespace TalreLin.Geometry.Actions
{
    /// <summary>
    /// Raises StartActionEvent when it starts, and is then done.
    /// </summary>
    public class ActionDelegate : ActionBase
    {
        public event Action StartActionEvent;

        protected override void OnStart()
        {
            StartActionEvent?.Invoke();
            m_IsDone = true;
        }
    }
}
