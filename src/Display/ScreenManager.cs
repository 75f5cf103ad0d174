/*
 * Picks a standard logical screen size that matches the device's aspect ratio and provides
 * conversions to it. Awake registers the static instance, fills the parallel ratio and size lists,
 * and detects the ratio. Update repeats the detection each frame and pushes the standard size into
 * GUIUtility.SetIpadScreen, so rects computed from IpadScreen follow resolution changes. The lists
 * are static and filled only by Awake, so until then GetScreenStandard falls back to its computed
 * size.
 */
using UnityEngine;
using TalreLin.Geometry.Utilities;
using System.Collections.Generic;

namespace TalreLin.Geometry.Display
{
    public class ScreenManager : MonoBehaviour
    {
        public enum RATIO { W4H3, W16H9, W16H10, Unknown } // For now .. 

		public static ScreenManager m_Inst;
        public static RATIO m_Ratio         = RATIO.W4H3;

        private static readonly Rect m_ScreenRct_4I3    = new Rect( 0.0f, 0.0f, 1024.0f, 768.0f );
        private static readonly Rect m_ScreenRct_16I9   = new Rect( 0.0f, 0.0f, 1024.0f, 576.0f );
        private static readonly Rect m_ScreenRct_16I10  = new Rect( 0.0f, 0.0f, 1024.0f, 640.0f );
        private static Rect m_ScreenReal                = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );
        private static Rect m_ScreenDevice              = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );
        private static readonly List<RATIO> m_LRatio    = new List<RATIO>( );
        private static readonly List<Rect>  m_LScreen   = new List<Rect>( );

        public static Rect ScreenStandard       { get { return ScreenManager.GetScreenStandard( ); } }
        public static Rect ScreenReal           { get { return ScreenManager.GetScreenReal( ); } }
        public static Rect ScreenDevice         { get { return ScreenManager.GetScreenDevice( ); } }
		
		void Awake( )
		{
            m_Inst = this;

            m_LRatio.Add( ScreenManager.RATIO.W4H3 );
            m_LRatio.Add( ScreenManager.RATIO.W16H9 );
            m_LRatio.Add( ScreenManager.RATIO.W16H10 );
            m_LScreen.Add( m_ScreenRct_4I3 );
            m_LScreen.Add( m_ScreenRct_16I9 );
            m_LScreen.Add( m_ScreenRct_16I10 );
            DetectResolution();
            // Starts the zoom centred on the standard screen.
            Geometry.Utilities.GUIUtility.zoomPosition = GetScreenStandard( ).center;
		}

        /// <summary>
        /// Converts pixels on the standard screen to fractions of it: (512, 384) on the 4:3
        /// standard gives (0.5, 0.5).
        /// </summary>
        public Vector2 PixelToPctgScreen( Vector2 _pos ) { var rctStd = ScreenManager.GetScreenStandard(); var sz = rctStd.GetSizeFromRect(); return new Vector2(( _pos.x / sz.x ), ( _pos.y / sz.y ) ); }

        void Update()
        {
            DetectResolution();
        }
		
		public void DetectResolution( )
		{
            m_Ratio = DetectScreenRatio( );
            Geometry.Utilities.GUIUtility.SetIpadScreen( ScreenManager.GetScreenStandard().GetSizeFromRect() );
		}

        RATIO DetectScreenRatio( )
        {
            float screenRatio = Screen.width / (float)Screen.height;

            for ( int i = 0; i < m_LScreen.Count; ++i )
            {
                // A ratio matches when it is within 0.01 of the device ratio. 1920x1080 gives
                // 1.778, which matches 1024/576, so W16H9; 2560x1080 (2.37) matches none and gives
                // Unknown.
                if (Mathf.Abs( m_LScreen[i].width / m_LScreen[i].height - screenRatio ) <= 0.01f )
                    return m_LRatio[i];
            }
            return RATIO.Unknown;
        }

        public static Rect GetScreenStandard( )
        {
            for ( var i = 0; i < m_LRatio.Count; ++i )	
            {
                if (ScreenManager.m_Ratio == m_LRatio[i] )
                    return m_LScreen[i];
            }
           
			// For Unknown, keeps the width at 1024 and scales the height by the device ratio:
			// 2560x1080 gives 1024 x 432.
			return new Rect( 0.0f, 0.0f, 1024.0f, 1024.0f / Screen.width * Screen.height );
        }

        // Replace l'ecran d'origine selon les bords de l'écran du device actuel //
        public static Rect GetScreenReal()
        {
            m_ScreenReal = Geometry.Utilities.GUIUtility.AdaptScreenToReal( ScreenManager.GetScreenDevice( ) );
            return m_ScreenReal;
        }

        // Retourn le screen actuel du device (ipad, iphone, ..) //
        public static Rect GetScreenDevice()
        {
            // Reuses one static rect, refilled with the current Screen size on each call.
            m_ScreenDevice.x = m_ScreenDevice.y = 0.0f;
            m_ScreenDevice.width = Screen.width;
            m_ScreenDevice.height = Screen.height;
            return m_ScreenDevice;
        }
    }
}
