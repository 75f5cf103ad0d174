/*
 * Day-style skins. The background loads its two textures from Skin/Day in Resources, and the
 * point, line and length skins add only Clone. Each Clone builds a new instance on the same
 * element, then calls Copy with the original, so the copy keeps its Day type.
 */
using UnityEngine;
using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Skins.Day
{
public class SkinDayBackGround : SkinBackGroundBase
{
	public override void LoadBackGround()
	{
		// Resources.Load gives null when no texture exists at the path.
		m_TexBackGround = Resources.Load<Texture2D>("Skin/Day/BackGround");
		m_TexForeGround = Resources.Load<Texture2D>("Skin/Day/ForeGround");
	}
}

public class SkinDayPnt : SkinPntBase
{
	public SkinDayPnt(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinDayPnt result = new SkinDayPnt(element);
		result.Copy(this);
		return result;
	}
}

public class SkinDayLine : SkinLineBase
{
	public SkinDayLine(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinDayLine result = new SkinDayLine(element);
		result.Copy(this);
		return result;
	}
}

public class SkinDayLength : SkinLengthBase
{
	public SkinDayLength(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinDayLength result = new SkinDayLength(element);
		result.Copy(this);
		return result;
	}
}
}
