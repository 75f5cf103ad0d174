/*
 * A right-triangle shape with its own face character. It can also find its right-angle vertex from
 * the outline.
 */
using UnityEngine;
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    public class ElementShapeTriRect : ElementShapeTriBase
    {
        protected override ElementCharacterBase CreateCharacter() { return new ElementCharacterTriRect( this ); }

        /// <summary>
        /// The right-angle vertex: the one whose two sides are closest to perpendicular.
        /// </summary>
        public Vector2 GetPntRect()
        {
            int best = 0;
            float bestCos = float.MaxValue;
            // Only the first three outline points are looked at. On a tie, the earlier vertex is
            // kept.
            for( int i = 0; i < 3; i++ )
            {
                Vector2 a = ( m_LPnt[( i + 1 ) % 3] - m_LPnt[i] ).normalized;
                Vector2 b = ( m_LPnt[( i + 2 ) % 3] - m_LPnt[i] ).normalized;
                // This is |cos| of the angle at vertex i, which is 0 at exactly 90 degrees. For
                // (0,0), (4,0), (0,3), vertex 0 scores 0 and vertex 1 scores 0.8, so vertex 0 is
                // returned.
                float cos = Mathf.Abs( Vector2.Dot( a, b ) );
                if( cos < bestCos )
                {
                    bestCos = cos;
                    best = i;
                }
            }
            return m_LPnt[best];
        }
    }
}
