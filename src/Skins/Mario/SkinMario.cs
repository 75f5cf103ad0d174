/*
 * Mario-style skins. The background loads its textures from Skin/Mario. The point and line skins
 * clone through a new instance plus Copy, and the line skin also draws its coins.
 */
using UnityEngine;
using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Skins.Mario
{
public class SkinMarioBackGround : SkinBackGroundBase
{
	public override void LoadBackGround()
	{
		m_TexBackGround = Resources.Load<Texture2D>("Skin/Mario/BackGround");
		m_TexForeGround = Resources.Load<Texture2D>("Skin/Mario/ForeGround");
	}
}

public class SkinMarioPnt : SkinPntBase
{
	public SkinMarioPnt(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinMarioPnt result = new SkinMarioPnt(element);
		result.Copy(this);
		return result;
	}
}

public class SkinMarioLine : SkinLineBase
{
	public SkinMarioLine(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinMarioLine result = new SkinMarioLine(element);
		result.Copy(this);
		return result;
	}

	/// <summary>
	/// The line, then each of its coins.
	/// </summary>
	public override void Draw()
	{
		base.Draw();
		// A null coin list skips only the coins; the base line has already been drawn.
		if (m_LCoin == null) return;
		foreach (Coin coin in m_LCoin) coin.Draw();
	}
}
}
