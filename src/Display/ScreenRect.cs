/*
 * Caches the result of GUIUtility.AdaptToScreenR for a stored rect, recomputing it on SetRect or
 * on the first GetScreenRect after ClearCache.
 */
using UnityEngine;

namespace TalreLin.Geometry.Display
{

    public class ScreenRect
    {
        private UnityEngine.Rect m_OriginRect;
        private UnityEngine.Rect m_ScreenRect;
        private bool m_ScreenRectComputed;

        public ScreenRect( ) { }

        public ScreenRect( UnityEngine.Rect _R )
        {
            SetRect( _R );
        }

        public void SetRect( UnityEngine.Rect _R )
        {
            m_OriginRect = _R;
            m_ScreenRect = Geometry.Utilities.GUIUtility.AdaptToScreenR( m_OriginRect, false );
            m_ScreenRectComputed = true;
        }

        public UnityEngine.Rect GetScreenRect( )
        {
            if ( !m_ScreenRectComputed )
                this.SetRect( this.m_OriginRect );
            return m_ScreenRect;
        }

        /// <summary>
        /// Call this after the screen mapping changes; the stored origin rect is kept and is
        /// adapted again on the next GetScreenRect.
        /// </summary>
        public void ClearCache( )
        {
            m_ScreenRectComputed = false;
        }
    }
}
