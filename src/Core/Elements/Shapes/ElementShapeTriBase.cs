/*
 * Triangle shapes get a triangle face character; subclasses may substitute their own.
 */
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    public class ElementShapeTriBase : ElementShapeBase
    {
        protected override ElementCharacterBase CreateCharacter() { return new ElementCharacterTriangle( this ); }
    }
}
