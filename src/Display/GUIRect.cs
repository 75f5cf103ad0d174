/*
 * Positions GUI rectangles on a fixed standard screen and resizes a textured quad to fit its
 * texture. GUIRect keeps four values: a centre position as a fraction of GUIUtility.IpadScreen, a
 * pixel size, a scale and a pixel offset. From them it rebuilds two rects, one in standard-screen
 * pixels and one passed through GUIUtility.AdaptToScreenR. Every setter, constructor and rect
 * getter recomputes both, so the getters follow later changes to IpadScreen, which ScreenManager
 * resets every frame. GUIResize scales and places its own transform from the size of its
 * renderer's main texture when Init is called.
 */
using System;
using System.Linq;
using UnityEngine;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Display
{
    public class GUIRect
    {
        // Internal
        private UnityEngine.Vector2 m_Pos = UnityEngine.Vector2.zero;					// Coordonnee rect de base en pourcentage (relatif a IpadScreen)
        private UnityEngine.Vector2 m_PixelInset = UnityEngine.Vector2.zero;			// Deadzone en pixel ajoutee en fin de calcul d'origine
        private UnityEngine.Vector2 m_Size = UnityEngine.Vector2.zero;					// Dimensions
        private UnityEngine.Vector2 m_Scale = UnityEngine.Vector2.one;					// Coefficient global de la taille

        /// <summary>
        /// Both rects use the same formula; m_OriginRect stays in standard-screen pixels, while
        /// m_ScreenRect holds the same rect after AdaptToScreenR.
        /// </summary>
        private UnityEngine.Rect m_OriginRect;
        private UnityEngine.Rect m_ScreenRect;

        #region Accessors

        /// <summary>
        /// Get / Set Position (Pct)
        /// </summary>
        public UnityEngine.Vector2 Pos { get { return m_Pos; } set { m_Pos = value; this.ComputeRect(); } }
        /// <summary>
        /// Get / Set Pixel Inset
        /// </summary>
        public UnityEngine.Vector2 PixelInset { get { return m_PixelInset; } set { m_PixelInset = value; this.ComputeRect(); } }
        /// <summary>
        /// Get / Set Size (Pixel)
        /// </summary>
        public UnityEngine.Vector2 Size { get { return m_Size; } set { m_Size = value; this.ComputeRect(); } }
        /// <summary>
        /// Get / Set Scale
        /// </summary>
        public UnityEngine.Vector2 Scale { get { return m_Scale; } set { m_Scale = value; this.ComputeRect(); } }
        /// <summary>
        /// Get OriginScreenRect
        /// </summary>
        public UnityEngine.Rect OriginRect { get { this.ComputeRect(); return m_OriginRect; } }

        #endregion

        /// <summary>
        /// Like OriginRect, this is recomputed on each read, so it reflects the current IpadScreen
        /// even if no setter has been called.
        /// </summary>
        public UnityEngine.Rect ScreenRect { get { this.ComputeRect(); return m_ScreenRect; } }

        // //////////////////////////

        public GUIRect( UnityEngine.Vector2 _position, UnityEngine.Vector2 _size, UnityEngine.Vector2 _pixelinset, UnityEngine.Vector2 _scale )
        {
            m_Pos = _position;
            m_PixelInset = _pixelinset;
            m_Size = _size;
            m_Scale = _scale;
            ComputeRect();
        }

        public GUIRect( UnityEngine.Vector2 _position, UnityEngine.Vector2 _size, UnityEngine.Vector2 _pixelinset )
        {
            m_Pos = _position;
            m_PixelInset = _pixelinset;
            m_Size = _size;
            m_Scale = Vector2.one;
            ComputeRect();
        }

        public GUIRect( UnityEngine.Vector2 _position, UnityEngine.Vector2 _size )
        {
            m_Pos = _position;
            m_PixelInset = Vector2.zero;
            m_Size = _size;
            m_Scale = Vector2.one;
            ComputeRect();
        }

        /// <summary>
        /// The rect's position is divided by the standard screen size to get Pos, so
        /// ScreenManager.m_Inst must already exist. ComputeOriginRect treats Pos as the centre, so
        /// the position taken from the rect becomes the centre of the result.
        /// </summary>
        public GUIRect( UnityEngine.Rect _rct )
        {
            m_Pos = ScreenManager.m_Inst.PixelToPctgScreen( _rct.GetPosFromRect( ) );
            m_PixelInset = Vector2.zero;
            m_Size = _rct.GetSizeFromRect( );
            m_Scale = Vector2.one;
            ComputeRect();
        }

        /// <summary>
        /// Tests against m_ScreenRect as it was at the last recompute; unlike the ScreenRect
        /// getter, it does not recompute first.
        /// </summary>
        public bool ContainsScreenPnt( Vector2 _P )
        {
            return m_ScreenRect.Contains( _P );
        }

        /// <summary>
        /// Recalcule les rectangles internes (ecran et original) a partir des dimensions de base
        /// </summary>
        private void ComputeRect()
        {
            ComputeOriginRect();
            ComputeScreenRect();
        }

        /// <summary>
        /// Centres the scaled size on Pos, then adds the inset. With IpadScreen 1024x768, Pos (0.5,
        /// 0.5), Size (200, 100) and Scale 1, the rect is x 412, y 334, width 200, height 100.
        /// </summary>
        private void ComputeOriginRect()
        {
            // Calcul du rectangle original
            m_OriginRect.x = Geometry.Utilities.GUIUtility.IpadScreen.x * m_Pos.x - m_Size.x * m_Scale.x / 2.0f + m_PixelInset.x;
            m_OriginRect.y = Geometry.Utilities.GUIUtility.IpadScreen.y * m_Pos.y - m_Size.y * m_Scale.y / 2.0f + m_PixelInset.y;
            m_OriginRect.width = m_Size.x * m_Scale.x;
            m_OriginRect.height = m_Size.y * m_Scale.y;
        }

        /// <summary>
        /// Repeats the origin formula into its own field before adapting it, so m_OriginRect is
        /// left in standard-screen pixels.
        /// </summary>
        private void ComputeScreenRect()
        {
            // Recalcul du rectangle original, sans passer par le getter
            m_ScreenRect.x = Geometry.Utilities.GUIUtility.IpadScreen.x * m_Pos.x - m_Size.x * m_Scale.x / 2.0f + m_PixelInset.x;
            m_ScreenRect.y = Geometry.Utilities.GUIUtility.IpadScreen.y * m_Pos.y - m_Size.y * m_Scale.y / 2.0f + m_PixelInset.y;
            m_ScreenRect.width = m_Size.x * m_Scale.x;
            m_ScreenRect.height = m_Size.y * m_Scale.y;
            m_ScreenRect = Geometry.Utilities.GUIUtility.AdaptToScreenR( m_ScreenRect, false );
        }
    }

    /// <summary>
    /// GUI resize. 
    /// </summary>
    public class GUIResize : MonoBehaviour
    {
        public enum GUISide { LEFT, RIGHT }
        public GUISide m_Side = GUISide.LEFT;


        void Start()
        {
            // Doing nothing ..
        }

        /// <summary>
        /// Scale x is the texture width / 10 and scale z is the texture height / 9.75; the local
        /// position is half the texture size in x and y, at z -25. A 200x195 texture gives scale
        /// (20, 1, 20) and position (100, 97.5, -25), or x -100 on the RIGHT side. Needs a Renderer
        /// whose material has a main texture.
        /// </summary>
        public void Init()
        {
            Vector3 scale = new Vector3( 1.0f, 1.0f, 1.0f );
            scale.x = this.transform.GetComponent<Renderer>( ).material.mainTexture.width / 10.0f;
            scale.z = this.transform.GetComponent<Renderer>( ).material.mainTexture.height / 9.75f;
            Vector3 pos = new Vector3( 1.0f, 1.0f, -25.0f );
            pos.y = this.transform.GetComponent<Renderer>( ).material.mainTexture.height / 2.0f;
            pos.x = this.transform.GetComponent<Renderer>( ).material.mainTexture.width / 2.0f;
            if ( m_Side == GUISide.RIGHT )
                pos.x *= -1.0f;
            this.transform.localScale = scale;
            this.transform.localPosition = pos;
        }

        void Update()
        {
            // Doing nothing ..
        }
    }
}
