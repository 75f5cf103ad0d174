using UnityEngine;

namespace TalreLin.Geometry.Utilities
{
    /// <summary>
    /// Maps between the three spaces. Real: the level's space, zoomable. Std: the design screen
    /// (IpadScreen). Screen: device pixels, top-left origin.
    /// std = (real - zoomPosition) * zoomFactor + IpadScreen / 2; screen = std * Screen size / IpadScreen.
    /// </summary>
    public static class GUIUtility
    {
        public static Vector2 IpadScreen = new Vector2(1024.0f, 768.0f);
        public static float zoomFactor = 1.0f;
        public static Vector2 zoomPosition = new Vector2(512.0f, 384.0f);

        private static Texture2D m_TexRect;

        public static void SetIpadScreen(Vector2 _size)
        {
            IpadScreen = _size;
        }

        /// <summary>
        /// The whole device screen.
        /// </summary>
        public static Rect VisibleScreenFullScreen { get { return new Rect(0.0f, 0.0f, Screen.width, Screen.height); } }

        private static Vector2 StdToScreenScale()
        {
            return new Vector2(Screen.width / IpadScreen.x, Screen.height / IpadScreen.y);
        }

        /// <summary>
        /// Std rect to screen rect. With _KeepRatio both axes take the smaller scale.
        /// </summary>
        public static Rect AdaptToScreenR(this Rect _r, bool _KeepRatio = false)
        {
            Vector2 sc = StdToScreenScale();
            if (_KeepRatio) sc.x = sc.y = Mathf.Min(sc.x, sc.y);
            return new Rect(_r.x * sc.x, _r.y * sc.y, _r.width * sc.x, _r.height * sc.y);
        }

        public static Vector2 AdaptScreenToIpad(Vector2 _p)
        {
            Vector2 sc = StdToScreenScale();
            return new Vector2(_p.x / sc.x, _p.y / sc.y);
        }

        public static Vector2 AdaptRealToStd(this Vector2 _p)
        {
            return (_p - zoomPosition) * zoomFactor + IpadScreen / 2.0f;
        }

        public static Vector2 AdaptScreenToReal(Vector2 _p)
        {
            return (AdaptScreenToIpad(_p) - IpadScreen / 2.0f) / zoomFactor + zoomPosition;
        }

        public static Rect AdaptScreenToReal(Rect _r)
        {
            Vector2 pos = AdaptScreenToReal(_r.GetPosFromRect());
            Vector2 size = AdaptScreenToIpad(_r.GetSizeFromRect()) / zoomFactor;
            return new Rect(pos.x, pos.y, size.x, size.y);
        }

        public static Vector2 AdaptRealToScreen(this Vector2 _p)
        {
            Vector2 std = _p.AdaptRealToStd();
            Vector2 sc = StdToScreenScale();
            return new Vector2(std.x * sc.x, std.y * sc.y);
        }

        public static Rect AdaptRealToScreen(this Rect _r)
        {
            return AdaptRealToScreen(_r, zoomFactor, zoomPosition);
        }

        public static Rect AdaptRealToScreen(Rect _r, float _zoom, Vector2 _zoomPos)
        {
            Vector2 std = (_r.GetPosFromRect() - _zoomPos) * _zoom + IpadScreen / 2.0f;
            return new Rect(std.x, std.y, _r.width * _zoom, _r.height * _zoom).AdaptToScreenR();
        }

        /// <summary>
        /// Real to the camera space of the shape root: std with its origin at the centre, y up, z 0.
        /// </summary>
        public static Vector3 V2RealToV3Cam(Vector2 _p)
        {
            Vector2 std = _p.AdaptRealToStd();
            return new Vector3(std.x - IpadScreen.x / 2.0f, IpadScreen.y / 2.0f - std.y, 0.0f);
        }

        public static Vector2 GetPosFromRect(this Rect _r)
        {
            return new Vector2(_r.x, _r.y);
        }

        public static Vector2 GetSizeFromRect(this Rect _r)
        {
            return new Vector2(_r.width, _r.height);
        }

        /// <summary>
        /// Draws the outline of a screen rect, one pixel wide, in the given colour.
        /// </summary>
        public static void GUIDrawRect(Rect _r, Color _c)
        {
            if (m_TexRect == null)
            {
                m_TexRect = new Texture2D(1, 1);
                m_TexRect.name = "GUIDrawRect";
            }
            Color colOld = GUI.color;
            GUI.color = _c;
            GUI.DrawTexture(new Rect(_r.x, _r.y, _r.width, 1), m_TexRect);
            GUI.DrawTexture(new Rect(_r.x, _r.y + _r.height - 1, _r.width, 1), m_TexRect);
            GUI.DrawTexture(new Rect(_r.x, _r.y, 1, _r.height), m_TexRect);
            GUI.DrawTexture(new Rect(_r.x + _r.width - 1, _r.y, 1, _r.height), m_TexRect);
            GUI.color = colOld;
        }
    }
}
