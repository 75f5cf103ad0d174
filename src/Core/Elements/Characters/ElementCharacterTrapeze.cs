/*
 * Builds the character for a trapezoid shape and hangs two swings from it. The constructor loads
 * the face textures, registers four behaviour states and starts asleep. It then measures the
 * shape's two parallel sides to size, place and tilt one swing at the midpoint of each side.
 * DrawBehind sways both swings along their sides over time, draws a rope from the face centre to
 * each, and draws the swings on top. DrawRect paints a texture rotated about its own centre.
 */
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Elements.Shapes;
using TalreLin.Geometry.Utilities;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements.Characters
{
    // Because argggggghhhhh I hate asset design and all that is related yes it is done with copy paste.	
    public class ElementCharacterTrapeze : ElementCharacterBase
    {
        /// <summary>
        /// This texture is used for both swings; the rope texture below is shared by both ropes.
        /// </summary>
        protected Texture2D m_TexMacaron;
        protected Texture2D m_TexQueue;
        /// <summary>
        /// These are the resting swing rectangles in real coordinates. DrawBehind moves only
        /// copies, so these stay put.
        /// </summary>
        protected Rect 		m_RMacaron1;
        protected Rect 		m_RMacaron2;
        /// <summary>
        /// The tilt of each swing, in degrees, follows the direction of its parallel side.
        /// </summary>
        protected float 	m_AlphaMacaron1;
        protected float 	m_AlphaMacaron2;
        protected Vector2 	m_PntQueue1;
        protected Vector2 	m_PntQueue2;
        protected Vector2 	m_PntQueue0;
		
		// We need this to break a bit the synchronisation.
		protected float RandomTempo11;
		protected float RandomTempo12;
		
		protected float RandomTempo21;
		protected float RandomTempo22;
		
		
        public ElementCharacterTrapeze( ElementShapeQuadBase elementTrapeze ) : base( elementTrapeze )
        {
            m_EyeWidth = 8.0f;
            m_AssetPath = "Skin/ShapesHead/inZeGame/Trapeze/";
            m_TexBody = Resources.Load<Texture2D>(m_AssetPath + "Body");
            m_TexEye = Resources.Load<Texture2D>(m_AssetPath + "Eye");
            m_TexPupil = Resources.Load<Texture2D>(m_AssetPath + "Pupil");
			
            if( m_TexBody == null ) Debug.LogWarning("couldn't load body texture at " + m_AssetPath + "Body" );
            if( m_TexEye == null ) Debug.LogWarning("couldn't load eye texture at " + m_AssetPath + "Eye" );
            if( m_TexPupil == null ) Debug.LogWarning("couldn't load pupil texture at " + m_AssetPath + "Pupil" );
			
			// Behaviors.
            m_Behavior.AddState( CharacterBehaviour.StateName.Sleeping,     new CharacterBehaviourStateSleep()      );
            m_Behavior.AddState( CharacterBehaviour.StateName.Idle,         new CharacterBehaviourStateIdle()       );
            m_Behavior.AddState( CharacterBehaviour.StateName.Interact,     new CharacterBehaviourStateInteract()   );
            m_Behavior.AddState( CharacterBehaviour.StateName.JumpToPos,    new CharacterBehaviourStateJumpToPos()  );
            m_Behavior.GoToState( CharacterBehaviour.StateName.Sleeping );
			
            // The swings (macarons)
            m_TexMacaron = Resources.Load<Texture2D>("Skin/ShapesHead/Firefly/TrapezeAccroche");
            m_TexQueue = Resources.Load<Texture2D>("Skin/ShapesHead/Firefly/Queue");
            
			// Position on the shape.
			Rect _rct = elementTrapeze.GetRctFace();
            // The shape must be an ElementShapeQuadTrapeze, or this cast throws
            // InvalidCastException.
            ElementShapeQuadTrapeze _trapeze = (ElementShapeQuadTrapeze)elementTrapeze;
            Vector2 _pntF11 = Vector2.zero;
            Vector2 _pntF12 = Vector2.zero;
            _trapeze.GetFirstParallel( ref _pntF11, ref _pntF12 );
            Vector2 _pntF21 = Vector2.zero;
            Vector2 _pntF22 = Vector2.zero;
            _trapeze.GetSecondParallel( ref _pntF21, ref _pntF22 );
            // The midpoint of each parallel side is where its swing is centred.
            Vector2 _pnt1 = (_pntF11+_pntF12)*0.5f;
            Vector2 _pnt2 = (_pntF21+_pntF22)*0.5f;
			
            // Size and angle of the swings.
            float _RFire = 0.125f;
            // The swing size is an eighth of the shorter parallel side. For example, sides of 200
            // and 120 give 120 × 0.125 = 15, and a 64×32 swing texture then gives a half-height of
            // 15 × 32 / 64 = 7.5, keeping the texture's aspect.
            float _DimClassique = Mathf.Min( Vector2.Distance( _pntF11, _pntF12 ), Vector2.Distance( _pntF21, _pntF22 ) ) * _RFire;            
            float _DimRatioMacarons = _DimClassique * m_TexMacaron.height / m_TexMacaron.width;
            // Each rect is centred on its side's midpoint and measures twice the half-width by
            // twice the half-height, here 30 by 15.
            m_RMacaron1.x 	 	= _pnt1.x-_DimClassique;
            m_RMacaron1.y		= _pnt1.y-_DimRatioMacarons;
            m_RMacaron1.width	= 2 * _DimClassique;
            m_RMacaron1.height	= 2 * _DimRatioMacarons;
            m_RMacaron2.x 	 	= _pnt2.x-_DimClassique;
            m_RMacaron2.y		= _pnt2.y-_DimRatioMacarons;
            m_RMacaron2.width	= 2 * _DimClassique;
            m_RMacaron2.height	= 2 * _DimRatioMacarons;
            // Atan2 gives the side's direction from its first point to its second, between -180
            // and 180 degrees.
            m_AlphaMacaron1 	= Mathf.Atan2( _pntF12.y - _pntF11.y, _pntF12.x - _pntF11.x ) * Mathf.Rad2Deg;
            m_AlphaMacaron2 	= Mathf.Atan2( _pntF22.y - _pntF21.y, _pntF22.x - _pntF21.x ) * Mathf.Rad2Deg;
			
			// Attachment points.
            m_PntQueue0 = _rct.center;
            m_PntQueue1 = m_RMacaron1.center;
            m_PntQueue2 = m_RMacaron2.center;

		    // Some random they might not be required they are just nice to have.
			RandomTempo11 = Random.Range( -0.1f, 0.1f );
			// The slow tempo varies only between -0.025 and 0.025, a quarter of the fast one's
			// range.
			RandomTempo12 = Random.Range( -0.1f, 0.1f ) * 0.25f;
			RandomTempo21 = Random.Range( -0.1f, 0.1f );
			RandomTempo22 = Random.Range( -0.1f, 0.1f ) * 0.25f;			
        }

        protected override void DrawBehind()
        {
            float _Time = Time.time;
            
            // Move the swings a bit;
            float _Period1 = (Mathf.Cos( _Time * (1.0f + RandomTempo11) ) + Mathf.Cos( _Time * (0.33f + RandomTempo12) ) ) / 5.0f;
            Rect _RMacaron1 = m_RMacaron1;
            // The offset follows the swing's own angle, so the swing slides along its parallel
            // side.
            _RMacaron1.x += _Period1 * m_RMacaron1.width * Mathf.Cos( m_AlphaMacaron1 * Mathf.Deg2Rad );
            _RMacaron1.y += _Period1 * m_RMacaron1.width * Mathf.Sin( m_AlphaMacaron1 * Mathf.Deg2Rad );
            
            float _Period2 = (Mathf.Cos( _Time * (1.0f + RandomTempo21) ) + Mathf.Cos( _Time * (0.33f + RandomTempo22) ) ) / 5.0f;
            Rect _RMacaron2 = m_RMacaron2;
            _RMacaron2.x += _Period2 * m_RMacaron2.width * Mathf.Cos( m_AlphaMacaron2 * Mathf.Deg2Rad );
            _RMacaron2.y += _Period2 * m_RMacaron2.width * Mathf.Sin( m_AlphaMacaron2 * Mathf.Deg2Rad );
			
			// Draw the ropes.
            float dist = Vector2.Distance( m_PntQueue0, m_RMacaron1.center );
            // The rope width is a tenth of the distance from the face centre to the first swing's
            // resting centre, and both ropes use it.
            ElementCharacterTriRect.DrawLine( m_PntQueue0, _RMacaron1.center, dist/10.0f, Color.white, m_TexQueue );            
            ElementCharacterTriRect.DrawLine( m_PntQueue0, _RMacaron2.center, dist/10.0f, Color.white, m_TexQueue );
			
			// And the two swings. 
            DrawRect( _RMacaron1, m_AlphaMacaron1, Color.white, m_TexMacaron );
            DrawRect( _RMacaron2, m_AlphaMacaron2, Color.white, m_TexMacaron );
        }
        
        
        /// <summary>
        /// The rotation is applied only for a non-zero angle and is undone with the opposite angle.
        /// GUI.color is also restored, so later GUI drawing is unaffected.
        /// </summary>
        public static void DrawRect( Rect _P1, float _Ang, Color _col, Texture2D _Tex )
        {
            Rect rct = _P1.AdaptRealToScreen();            
            Vector2 pvt = _P1.center.AdaptRealToScreen();
            if( _Ang != 0) UnityEngine.GUIUtility.RotateAroundPivot( _Ang, pvt );
            
            Color _colOld = GUI.color;
            GUI.color = _col;
            GUI.DrawTexture( rct, _Tex );
            GUI.color = _colOld;            
            
            if( _Ang != 0) UnityEngine.GUIUtility.RotateAroundPivot( -_Ang, pvt );
        }
    }
}
