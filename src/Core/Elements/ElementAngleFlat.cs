/*
 * A flat angle kind; everything it does comes from ElementAngleBase.
 */
namespace TalreLin.Geometry.Core.Elements
{
    public class ElementAngleFlat : ElementAngleBase
    {
    }
}
