using System.Collections.Generic;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements
{
    public static class ElementFunction
    {
        /// <summary>
        /// Sorts the points by their angle about the centroid, counter-clockwise from the -x axis.
        /// </summary>
        public static void TriLPnt( ref List<Vector2> _lpnt )
        {
            Vector2 center = Vector2.zero;
            foreach( Vector2 pnt in _lpnt ) center += pnt;
            center /= _lpnt.Count;
            _lpnt.Sort( ( a, b ) => Mathf.Atan2( a.y - center.y, a.x - center.x ).CompareTo( Mathf.Atan2( b.y - center.y, b.x - center.x ) ) );
        }
    }
}
