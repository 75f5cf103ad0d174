namespace TalreLin.Geometry.Core.Elements
{
    public class ElementCargoLine : ElementLineBase
    {
        /// <summary>
        /// The far edge of the world, on both axes.
        /// </summary>
        public const float WorldEnd = 5000.0f;
    }
}
