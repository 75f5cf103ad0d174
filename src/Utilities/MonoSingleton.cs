using UnityEngine;

namespace TalreLin.Geometry.Utilities
{
    /// <summary>
    /// The component is created on its own GameObject on first use, and again if that object was
    /// destroyed.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        private static T m_Instance;

        public static T Instance
        {
            get
            {
                if (!m_Instance)
                {
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return m_Instance;
            }
        }
    }
}
