namespace TalreLin.Geometry.Core.Elements.Shapes
{
    /// <summary>
    /// Takes its parent's character.
    /// </summary>
    public class ElementShapeQuadDiamond : ElementShapeQuadBase
    {
    }
}
