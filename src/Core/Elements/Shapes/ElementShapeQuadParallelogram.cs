/*
 * A quadrilateral shape whose face character is the parallelogram kind, instead of the quad
 * default.
 */
using TalreLin.Geometry.Core.Elements.Characters;

namespace TalreLin.Geometry.Core.Elements.Shapes
{
    public class ElementShapeQuadParallelogram : ElementShapeQuadBase
    {
        protected override ElementCharacterBase CreateCharacter() { return new ElementCharacterParall( this ); }
    }
}
