/*
 * Like the rectangle shape, but its face character is the square kind.
 */
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    public class ElementShapeQuadSquare : ElementShapeQuadBase
    {
        protected override ElementCharacterBase CreateCharacter() { return new ElementCharacterSquare( this ); }
    }
}
