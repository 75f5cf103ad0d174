/*
 * Reads a closed outline from the element data, then asks the subclass for a face character and
 * registers any it gets with ElementCharacterManager. The outline's bounding rect is the face that
 * characters draw over.
 */
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    /// <summary>
    /// A closed shape. A shape class with a character makes it when it is read, and registers it.
    /// </summary>
    public class ElementShapeBase : ElementBase
    {
        public List<Vector2> m_LPnt = new List<Vector2>();
        public ElementCharacterBase m_Character;

        public override ElementBase Deserialize( Dictionary<string, object> data )
        {
            base.Deserialize( data );
            m_LPnt = ReadLPnt( data, "m_LPnt" );
            // The character is made after m_LPnt is read, so it finds the loaded outline. The base
            // class returns null, and then nothing is registered.
            m_Character = CreateCharacter();
            if( m_Character != null ) ElementCharacterManager.Instance.AddCharacter( m_Character );
            return this;
        }

        protected virtual ElementCharacterBase CreateCharacter() { return null; }

        public override ElementCharacterBase GetCharacter() { return m_Character; }

        public override List<Vector2> GetPntShape()
        {
            return new List<Vector2>( m_LPnt );
        }

        /// <summary>
        /// The bounding rect of the outline.
        /// </summary>
        public Rect GetRctFace()
        {
            // The bounds start at opposite extremes so the first point sets all four. An empty
            // outline leaves them at those extremes.
            float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
            foreach( Vector2 pnt in m_LPnt )
            {
                xMin = Mathf.Min( xMin, pnt.x );
                yMin = Mathf.Min( yMin, pnt.y );
                xMax = Mathf.Max( xMax, pnt.x );
                yMax = Mathf.Max( yMax, pnt.y );
            }
            // For example, points (1,2), (5,2) and (3,6) give a rect at (1,2) with width 4 and
            // height 4.
            return new Rect( xMin, yMin, xMax - xMin, yMax - yMin );
        }
    }
}
