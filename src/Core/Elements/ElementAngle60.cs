/*
 * Its own angle class; points, outline and skin all come from ElementAngleBase.
 */
namespace TalreLin.Geometry.Core.Elements
{
    public class ElementAngle60 : ElementAngleBase
    {
    }
}
