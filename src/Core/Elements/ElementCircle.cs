/*
 * Reads a circle's center and radius, and approximates its outline by evenly spaced points for
 * code that works on point lists.
 */
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Json;

namespace TalreLin.Geometry.Core.Elements
{
    public class ElementCircle : ElementBase
    {
        private const int m_NbSample = 100;

        public Vector2 m_Center;
        public float m_Radius;

        public override ElementBase Deserialize( Dictionary<string, object> data )
        {
            base.Deserialize( data );
            m_Center = ReadPnt( data, "m_Center" );
            // A missing radius defaults to 0, which makes every sampled point the center.
            m_Radius = new JsonRequest( data ).OptionalFloatField( "m_Radius", 0 );
            return this;
        }

        /// <summary>
        /// The circle sampled at m_NbSample points.
        /// </summary>
        public override List<Vector2> GetPntShape()
        {
            List<Vector2> lpnt = new List<Vector2>();
            for( int i = 0; i < m_NbSample; i++ )
            {
                // Each step is 2π/100 radians, going counter-clockwise from the +x axis. For
                // example, i = 25 gives π/2, the point center + (0, radius). The last sample, i =
                // 99, stops one step short of the first.
                float a = i * 2 * Mathf.PI / m_NbSample;
                lpnt.Add( m_Center + new Vector2( Mathf.Cos( a ), Mathf.Sin( a ) ) * m_Radius );
            }
            return lpnt;
        }
    }
}
