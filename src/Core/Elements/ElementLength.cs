/*
 * A line element that attaches a new length skin from SkinManager after its two end points are
 * read.
 */
using System.Collections.Generic;
using TalreLin.Geometry.Skins;

namespace TalreLin.Geometry.Core.Elements
{
    public class ElementLength : ElementLineBase
    {
        public override ElementBase Deserialize( Dictionary<string, object> data )
        {
            base.Deserialize( data );
            SetSkinMesh( SkinManager.Instance.GetNewSkinLength() );
            return this;
        }
    }
}
