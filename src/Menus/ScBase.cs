/*
 * Start builds the scene in a fixed order, and Update, LateUpdate and OnGUI then drive it every
 * frame. The graph must exist before the level controller and the collision colour manager, which
 * both take it. Level1 is loaded before each element gets its colour. Mouse events are routed by
 * type: a release becomes a hit test through the collision map, and drag events go to the touch
 * pen. m_ScBaseInst holds whichever instance ran Awake last.
 */
using UnityEngine;
using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Core.Elements.Characters;
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Levels;
using TalreLin.Geometry.Input;
using TalreLin.Geometry.Skins;

namespace TalreLin.Geometry.Menus
{
    /// <summary>
    /// The scene's base: creates the level, the graph, the collision map, the skins and the
    /// characters, and runs them with the mouse and the pen every frame.
    /// </summary>
    public class ScBase : MonoBehaviour
    {
        public static ScBase m_ScBaseInst;

        public ElementGraphManager m_Graph;
        public ElementCollisionColorManager m_CollisionColorManager;
        public GameObject m_GodRaysFx;

        void Awake()
        {
            m_ScBaseInst = this;
        }

        void Start()
        {
            m_GodRaysFx = new GameObject( "GodRaysFx" );
            // The results of these constructors are not stored here; the code reaches the objects
            // later through SkinManager.Instance and LevelController.instance.
            new SkinManager();
            m_Graph = new ElementGraphManager();
            new LevelController( LevelController.Mode.Game, m_Graph );
            ElementCharacterManager.Instance.Init();
            LevelController.instance.LoadLevel( "Level1" );

            m_CollisionColorManager = new ElementCollisionColorManager( m_Graph );
            // OnClic calls GetFullElements with the same argument, so hit tests search the same
            // set of elements that got colours here.
            foreach( ElementBase elt in m_Graph.GetFullElements( true ) )
            {
                m_CollisionColorManager.GenerateColorFromID( elt );
            }
            m_CollisionColorManager.m_ComputeCollision++;
            // This runs after the SkinManager is created, because it reads the current style from
            // it.
            CheckGodRaysFx();
        }

        void Update()
        {
            ElementCharacterManager.Instance.Update();

            MouseController mouse = MouseController.Instance;
            mouse.Update();
            // Nothing is routed unless m_DoEmit is set, and event types outside the four cases are
            // ignored. TouchPenManager.Update and the collision manager still run every frame.
            if( mouse.m_DoEmit )
            {
                switch( mouse.m_CurrentEvt.m_Type )
                {
                case MouseController.Type.ClicUp:
                    // Only a release triggers a hit test, and it is given the pointer's position
                    // in real space.
                    OnClic( mouse.m_CurrentEvt.m_RealPos );
                    break;
                case MouseController.Type.DragStart:
                    TouchPenManager.Instance.DragStart();
                    break;
                case MouseController.Type.DragMove:
                    TouchPenManager.Instance.DragUpdate();
                    break;
                case MouseController.Type.DragEnd:
                    TouchPenManager.Instance.DragEnd();
                    break;
                }
            }
            TouchPenManager.Instance.Update();
            m_CollisionColorManager.Update();
        }

        /// <summary>
        /// The element under the pointer, read from the collision map, raises its character and
        /// wakes it.
        /// </summary>
        private void OnClic( Vector2 _realPos )
        {
            // The colour under the pointer is turned back into an element by matching it against
            // the hash colours of the full element set.
            Color col = m_CollisionColorManager.GetMouseCollisionColor( _realPos );
            ElementBase elt = m_CollisionColorManager.GetEltFromHashColor( col, m_Graph.GetFullElements( true ) );
            if( ElementCharacterManager.Instance.ShowCharacterOnTop( elt ) )
            {
                elt.GetCharacter().OnEvent( new BehaviorEvent( BehaviorEvent.Name.OnTouched ) );
            }
        }

        void LateUpdate()
        {
            m_CollisionColorManager.LateUpdate();
        }

        void OnGUI()
        {
            // Later GUI calls paint over earlier ones. So characters sit between the background
            // mask and the foreground, and the collision map and the HUD end up on top.
            SkinBackGroundBase backGround = SkinManager.Instance.GetSkinBackGround();
            backGround.DrawBackGround();
            backGround.DrawBackGroundMask();
            ElementCharacterManager.Instance.Draw();
            backGround.DrawForeGround();
            m_CollisionColorManager.Draw();
            DrawHUD();
        }

        void DrawHUD()
        {
            ElementCharacterManager.Instance.DrawHUD();
        }

        /// <summary>
        /// The god rays show in the Day style only.
        /// </summary>
        public void CheckGodRaysFx()
        {
            // The style must equal "Day" exactly; any other value hides the effect.
            m_GodRaysFx.SetActive( SkinManager.Instance.GetStyle() == "Day" );
        }
    }
}
