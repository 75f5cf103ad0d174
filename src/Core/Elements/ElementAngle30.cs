/*
 * An angle type of its own, with all behaviour inherited from ElementAngleBase.
 */
namespace TalreLin.Geometry.Core.Elements
{
    public class ElementAngle30 : ElementAngleBase
    {
    }
}
