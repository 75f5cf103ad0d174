/*
 * A quadrilateral shape that replaces the quad default with the rectangle's own face character.
 */
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    public class ElementShapeQuadRect : ElementShapeQuadBase
    {
        protected override ElementCharacterBase CreateCharacter() { return new ElementCharacterRect( this ); }
    }
}
