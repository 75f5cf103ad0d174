/*
 * A right angle kind, handled entirely by ElementAngleBase.
 */
namespace TalreLin.Geometry.Core.Elements
{
    public class ElementAngleRight : ElementAngleBase
    {
    }
}
