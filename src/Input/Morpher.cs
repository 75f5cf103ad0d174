namespace TalreLin.Geometry.Input
{
	/// <summary>
	/// Morphs a pen stroke into a shape. Nothing in the game starts a morph, so isMorphing stays
	/// false.
	/// </summary>
	public class Morpher
	{
		public bool isMorphing = false;

		public Morpher(TouchPen _pen) { }

		public void MorphUserShape() { }

		public void Clean() { }
	}
}
