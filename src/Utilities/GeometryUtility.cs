using UnityEngine;

namespace TalreLin.Geometry.Utilities
{
    public static class GeometryUtility
    {
        /// <summary>
        /// Grows each side by _d: (10,10,20,20) by 5 gives (5,5,30,30).
        /// </summary>
        public static Rect ExpandRect(Rect _r, float _d)
        {
            return new Rect(_r.x - _d, _r.y - _d, _r.width + 2 * _d, _r.height + 2 * _d);
        }

        /// <summary>
        /// Scales the rect about its centre.
        /// </summary>
        public static Rect ZoomRect(Rect _r, float _z)
        {
            Vector2 c = _r.center;
            return new Rect(c.x - _r.width * _z / 2.0f, c.y - _r.height * _z / 2.0f, _r.width * _z, _r.height * _z);
        }
    }
}
