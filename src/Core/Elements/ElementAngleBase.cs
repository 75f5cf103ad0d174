/*
 * Reads an angle's vertex and one point on each arm from the element data. It gives them as a
 * three-point outline with the vertex in the middle, and each angle read gets a new angle skin
 * from SkinManager.
 */
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Skins;

namespace TalreLin.Geometry.Core.Elements
{
    /// <summary>
    /// An angle: its vertex and a point on each arm.
    /// </summary>
    public class ElementAngleBase : ElementBase
    {
        public Vector2 m_PntVertex;
        public Vector2 m_P1;
        public Vector2 m_P2;

        public override ElementBase Deserialize( Dictionary<string, object> data )
        {
            base.Deserialize( data );
            m_PntVertex = ReadPnt( data, "m_PntVertex" );
            m_P1 = ReadPnt( data, "m_P1" );
            m_P2 = ReadPnt( data, "m_P2" );
            SetSkinMesh( SkinManager.Instance.GetNewSkinAngle(), "angleSkin", "skinnedFxMesh", "fxMesh" );
            return this;
        }

        public override List<Vector2> GetPntShape()
        {
            // The order P1, vertex, P2 keeps the vertex between its arms, so consecutive points
            // trace the two arms.
            return new List<Vector2> { m_P1, m_PntVertex, m_P2 };
        }
    }
}
