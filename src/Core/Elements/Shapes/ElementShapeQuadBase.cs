/*
 * Quadrilateral shapes get a quad face character unless a subclass picks another.
 */
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    public class ElementShapeQuadBase : ElementShapeBase
    {
        protected override ElementCharacterBase CreateCharacter() { return new ElementCharacterQuad( this ); }
    }
}
