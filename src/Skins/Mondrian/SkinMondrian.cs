/*
 * Mondrian-style skins. The background takes its two textures from Skin/Mondrian in Resources. The
 * point and line skins each clone by building a new instance on the same element and calling Copy
 * from the original, so the clone stays a Mondrian type.
 */
using UnityEngine;
using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Skins.Mondrian
{
public class SkinMondrianBackGround : SkinBackGroundBase
{
	public override void LoadBackGround()
	{
		m_TexBackGround = Resources.Load<Texture2D>("Skin/Mondrian/BackGround");
		m_TexForeGround = Resources.Load<Texture2D>("Skin/Mondrian/ForeGround");
	}
}

public class SkinMondrianPnt : SkinPntBase
{
	public SkinMondrianPnt(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinMondrianPnt result = new SkinMondrianPnt(element);
		result.Copy(this);
		return result;
	}
}

public class SkinMondrianLine : SkinLineBase
{
	public SkinMondrianLine(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinMondrianLine result = new SkinMondrianLine(element);
		result.Copy(this);
		return result;
	}
}
}
