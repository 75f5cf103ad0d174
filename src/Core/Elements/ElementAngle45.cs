/*
 * A separate angle type that adds nothing to ElementAngleBase's reading and outline.
 */
namespace TalreLin.Geometry.Core.Elements
{
    public class ElementAngle45 : ElementAngleBase
    {
    }
}
