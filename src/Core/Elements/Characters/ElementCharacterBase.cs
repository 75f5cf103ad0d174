using UnityEngine;
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Elements.Shapes;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Core.Elements.Characters
{
    /// <summary>
    /// The face drawn on a shape: a body over the shape's face rect, two eyes and, when awake,
    /// their pupils. Subclasses load the textures and register the behaviour states.
    /// </summary>
    public class ElementCharacterBase
    {
        protected ElementShapeBase m_Shape;
        public CharacterBehaviour m_Behavior;

        protected Texture2D m_TexBody;
        protected Texture2D m_TexEye;
        protected Texture2D m_TexPupil;
        protected float m_EyeWidth;
        protected string m_AssetPath;

        public ElementCharacterBase( ElementShapeBase _shape )
        {
            m_Shape = _shape;
            m_Behavior = new CharacterBehaviour();
        }

        protected virtual void DrawBehind() { }

        public void Draw()
        {
            DrawBehind();
            Rect face = m_Shape.GetRctFace();
            DrawTex( face, m_TexBody );
            for( int side = -1; side <= 1; side += 2 )
            {
                Vector2 eye = face.center + new Vector2( side * m_EyeWidth * 0.75f, 0.0f );
                DrawTex( new Rect( eye.x - m_EyeWidth / 2, eye.y - m_EyeWidth / 2, m_EyeWidth, m_EyeWidth ), m_TexEye );
                if( m_Behavior.GetCurrentStateName() != CharacterBehaviour.StateName.Sleeping )
                {
                    DrawTex( new Rect( eye.x - m_EyeWidth / 4, eye.y - m_EyeWidth / 4, m_EyeWidth / 2, m_EyeWidth / 2 ), m_TexPupil );
                }
            }
        }

        // A texture left null is not drawn.
        private static void DrawTex( Rect _real, Texture2D _tex )
        {
            if( _tex != null ) GUI.DrawTexture( _real.AdaptRealToScreen(), _tex );
        }

        /// <summary>
        /// A target shape's character belongs to the HUD.
        /// </summary>
        public bool IsHUD()
        {
            return m_Shape.IsTarget();
        }

        public void Update()
        {
            m_Behavior.Update();
        }

        public void OnEvent( BehaviorEvent _evt )
        {
            m_Behavior.OnEvent( _evt );
        }

        /// <summary>
        /// The character leaves its shape.
        /// </summary>
        public void OnRemove()
        {
            if( m_Shape.m_Character == this ) m_Shape.m_Character = null;
        }
    }
}
