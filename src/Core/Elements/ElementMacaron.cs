/*
 * Holds a free list of points read from the data. It returns a new copy as the outline, so callers
 * cannot change the stored list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalreLin.Geometry.Core.Elements
{
    public class ElementMacaron : ElementBase
    {
        public List<Vector2> m_LPnt = new List<Vector2>();

        public override ElementBase Deserialize( Dictionary<string, object> data )
        {
            base.Deserialize( data );
            m_LPnt = ReadLPnt( data, "m_LPnt" );
            return this;
        }

        public override List<Vector2> GetPntShape()
        {
            return new List<Vector2>( m_LPnt );
        }
    }
}
