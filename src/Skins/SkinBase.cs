/*
 * Base skin that only carries a colour; element skins build on it and override its empty state and
 * update hooks.
 */
using UnityEngine;

using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Skins
{
	public class SkinBase
	{
		protected Color color =Color.white;

		public virtual void Copy(SkinBase _Src)
		{
			color =_Src.color;
		}

		public virtual void SetColor(Color _col)
		{
			color =_col;
		}
		public virtual Color GetColor()
		{
			return color;
		}
		public virtual void SetColorA(float _alpha)
		{
			// Color is a struct held in a field, so this changes the alpha of the stored colour
			// directly.
			color.a =_alpha;
		}
		public virtual float GetColorA()
		{
			return color.a;
		}

		public virtual void SetSkinInfoFromState(ElementBase.State _State)
		{
			
		}

		public virtual void Update(GameObject _GO)
		{
			
		}
	}
}
