using UnityEngine;

namespace TalreLin.Geometry.Core.Display
{
    /// <summary>
    /// Owns the root under which the mesh objects and pen strokes go, and the collision camera.
    /// </summary>
    public class ShapeManager
    {
        private static ShapeManager instance;
        public static ShapeManager Instance { get { return instance ?? ( instance = new ShapeManager() ); } }

        private GameObject m_Root;
        private Camera m_CollisionCam;

        /// <summary>
        /// Made, active, on first use.
        /// </summary>
        public GameObject m_ObjRoot
        {
            get
            {
                if( !m_Root ) m_Root = new GameObject( "ShapeRoot" );
                return m_Root;
            }
        }

        public void DrawCollisionCam( RenderTexture _tex )
        {
            if( !m_CollisionCam ) m_CollisionCam = new GameObject( "CollisionCam" ).AddComponent<Camera>();
            m_CollisionCam.targetTexture = _tex;
            m_CollisionCam.Render();
            m_CollisionCam.targetTexture = null;
        }
    }
}
