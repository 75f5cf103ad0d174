/*
 * Reads a segment's two end points from the element data. It gives them as the element's outline,
 * P1 first and then P2.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements
{
    public class ElementLineBase : ElementBase
    {
        public Vector2 m_P1;
        public Vector2 m_P2;

        public override ElementBase Deserialize( Dictionary<string, object> data )
        {
            base.Deserialize( data );
            m_P1 = ReadPnt( data, "m_P1" );
            m_P2 = ReadPnt( data, "m_P2" );
            return this;
        }

        public override List<Vector2> GetPntShape()
        {
            return new List<Vector2> { m_P1, m_P2 };
        }
    }
}
