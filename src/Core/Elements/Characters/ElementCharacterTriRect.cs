/*
 * Builds the character for a right-triangle shape, with a firefly tied to it by a rope. The
 * constructor loads the face textures, registers five states and starts asleep. It then places the
 * firefly between the shape's right-angle point and its face rectangle. DrawBehind draws the rope
 * and alternates two firefly frames. DrawLine, which paints the rope, is also used by the trapeze
 * character.
 */
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Elements.Shapes;
using TalreLin.Geometry.Utilities;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements.Characters
{
    public class ElementCharacterTriRect : ElementCharacterBase
    {
        protected Texture2D m_TexFirefly1;
        protected Texture2D m_TexFirefly2;
        protected Texture2D m_TexQueue;
        protected Rect 		m_RFirefly;
        protected Vector2 	m_PntQueue1;
        protected Vector2 	m_PntQueue2;
        public ElementCharacterTriRect( ElementShapeTriRect elementTriRect ) : base( elementTriRect )
        {
            m_EyeWidth = 8.0f;
            m_AssetPath = "Skin/ShapesHead/inZeGame/TriangleRectangle/";
            m_TexBody = Resources.Load<Texture2D>(m_AssetPath + "Body");
            m_TexEye = Resources.Load<Texture2D>(m_AssetPath + "Eye");
            m_TexPupil = Resources.Load<Texture2D>(m_AssetPath + "Pupil");
            m_Behavior.AddState( CharacterBehaviour.StateName.Sleeping,     new CharacterBehaviourStateSleep()      );
            m_Behavior.AddState( CharacterBehaviour.StateName.Idle,         new CharacterBehaviourStateIdle()       );
            m_Behavior.AddState( CharacterBehaviour.StateName.Interact,     new CharacterBehaviourStateInteract()   );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpToPos,    new CharacterBehaviourStateJumpToPos()  );
			m_Behavior.AddState( CharacterBehaviour.StateName.JumpWin,    	new CharacterBehaviourStateJumpWin()  );
			
            m_Behavior.GoToState( CharacterBehaviour.StateName.Sleeping );
			
			
            m_TexFirefly1 = Resources.Load<Texture2D>("Skin/ShapesHead/Firefly/Luciole1");
            m_TexFirefly2 = Resources.Load<Texture2D>("Skin/ShapesHead/Firefly/Luciole2");
            m_TexQueue = Resources.Load<Texture2D>("Skin/ShapesHead/Firefly/Queue");
            Vector2 _DroitP1 = elementTriRect.GetPntRect();
            Rect _rctFace = elementTriRect.GetRctFace();
            float _RXY = 0.33f;
            // The firefly sits about a third of the way from the right-angle point toward the face
            // corner. For example, point (0,0) and a face at (30,60) of size 90×90 give x 9.9, y
            // 19.8 and a size of 29.7×29.7.
            m_RFirefly.x = _DroitP1.x + (_rctFace.x-_DroitP1.x)*_RXY;
            m_RFirefly.y = _DroitP1.y + (_rctFace.y-_DroitP1.y)*_RXY;
            m_RFirefly.width = _rctFace.width*_RXY;
            m_RFirefly.height = _rctFace.height*_RXY;
            // Both rope ends are fixed here, so the rope never moves.
            m_PntQueue1 = _rctFace.center;
            m_PntQueue2 = m_RFirefly.center;
        }

        protected override void DrawBehind()
        {
            float dist = Vector2.Distance( m_PntQueue1, m_PntQueue2 );
            DrawLine( m_PntQueue1, m_PntQueue2, dist/10.0f, Color.white, m_TexQueue );
            // The frame changes every tenth of a second. At 1.23 s, (int)12.3 = 12 is even, so the
            // first frame is shown.
            if( (int)(Time.time*10) % 2 == 0 )
            {
                Graphics.DrawTexture( m_RFirefly.AdaptRealToScreen(), m_TexFirefly1 );
            }
            else
            {
                Graphics.DrawTexture( m_RFirefly.AdaptRealToScreen(), m_TexFirefly2 );
            }
        }
        
        public static void DrawLine( Vector2 _P1, Vector2 _P2, float _Width, Color _col, Texture2D _Tex )
        {
            float _Dist = Vector2.Distance( _P1, _P2 );
            float _Ang = Mathf.Atan2( (_P2.y-_P1.y), (_P2.x-_P1.x) ) * Mathf.Rad2Deg;
            // The strip starts at P1, runs the full distance along x and is centred on P1.y.
            // Turning it about P1 by the angle of P2−P1 lays it along the segment; for example, P1
            // (0,0) and P2 (0,10) give a strip 10 long turned 90 degrees.
            Rect _Rct = new Rect( _P1.x, _P1.y - _Width/2.0f, _Dist, _Width );
            _Rct = _Rct.AdaptRealToScreen();
            Vector2 pvt = _P1.AdaptRealToScreen();
            if( _Ang != 0) UnityEngine.GUIUtility.RotateAroundPivot( _Ang, pvt );
            
            Color _colOld = GUI.color;
            GUI.color = _col;
            GUI.DrawTexture( _Rct, _Tex );
            GUI.color = _colOld;
            
            // The opposite rotation restores the GUI matrix so later drawing is not turned.
            if( _Ang != 0) UnityEngine.GUIUtility.RotateAroundPivot( -_Ang, pvt );
        }
    }
}
