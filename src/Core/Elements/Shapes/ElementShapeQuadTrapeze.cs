using UnityEngine;
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    public class ElementShapeQuadTrapeze : ElementShapeQuadBase
    {
        protected override ElementCharacterBase CreateCharacter() { return new ElementCharacterTrapeze( this ); }

        /// <summary>
        /// Index of the first point of the first parallel side: 0 when sides 0-1 and 2-3 are the
        /// parallel pair, else 1 (sides 1-2 and 3-0).
        /// </summary>
        private int GetParallelStart()
        {
            return Cross( 0 ) <= Cross( 1 ) ? 0 : 1;
        }

        // How far side i and its opposite side are from parallel (|sin| of their angle).
        private float Cross( int i )
        {
            Vector2 a = ( m_LPnt[i + 1] - m_LPnt[i] ).normalized;
            Vector2 b = ( m_LPnt[( i + 3 ) % 4] - m_LPnt[i + 2] ).normalized;
            return Mathf.Abs( a.x * b.y - a.y * b.x );
        }

        public void GetFirstParallel( ref Vector2 _p1, ref Vector2 _p2 )
        {
            int i = GetParallelStart();
            _p1 = m_LPnt[i];
            _p2 = m_LPnt[i + 1];
        }

        /// <summary>
        /// The opposite side, given in the same direction as the first.
        /// </summary>
        public void GetSecondParallel( ref Vector2 _p1, ref Vector2 _p2 )
        {
            int i = GetParallelStart();
            _p1 = m_LPnt[( i + 3 ) % 4];
            _p2 = m_LPnt[i + 2];
        }
    }
}
