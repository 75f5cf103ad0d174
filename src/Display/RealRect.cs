/*
 * Maps a rect given in real coordinates onto the screen, using GUIUtility's current zoom factor
 * and zoom position.
 */
using UnityEngine;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Display
{
    public class RealRect
    {
        public Rect OriginRect { get; private set; }
        private Rect m_ScreenRect;

        /// <summary>
        /// Recomputed on every read so it follows zoom changes; SetOriginRect also refreshes it
        /// immediately.
        /// </summary>
        public Rect ScreenRect { get { this.ComputeScreenRect(); return m_ScreenRect; } }

        // //////////////////////////

        public RealRect( Rect _rct )
        {
            SetOriginRect( _rct );
        }

        public void SetOriginRect( Rect _rct )
        {
            OriginRect = _rct;
            ComputeScreenRect();
        }

        private void ComputeScreenRect()
        {
            m_ScreenRect = Geometry.Utilities.GUIUtility.AdaptRealToScreen( OriginRect, Geometry.Utilities.GUIUtility.zoomFactor, Geometry.Utilities.GUIUtility.zoomPosition );
        }
    }
}
