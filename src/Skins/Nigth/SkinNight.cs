/*
 * Night-style skins for background, point, line, length and angle. The background loads from
 * Skin/Night. Each other skin clones by constructing the same type on its element and calling Copy
 * with the original.
 */
using UnityEngine;
using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Skins.Nigth
{
public class SkinNightBackGround : SkinBackGroundBase
{
	public override void LoadBackGround()
	{
		m_TexBackGround = Resources.Load<Texture2D>("Skin/Night/BackGround");
		m_TexForeGround = Resources.Load<Texture2D>("Skin/Night/ForeGround");
	}
}

public class SkinNightPnt : SkinPntBase
{
	public SkinNightPnt(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinNightPnt result = new SkinNightPnt(element);
		result.Copy(this);
		return result;
	}
}

public class SkinNightLine : SkinLineBase
{
	public SkinNightLine(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinNightLine result = new SkinNightLine(element);
		result.Copy(this);
		return result;
	}
}

public class SkinNightLength : SkinLengthBase
{
	public SkinNightLength(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinNightLength result = new SkinNightLength(element);
		result.Copy(this);
		return result;
	}
}

/// <summary>
/// This derives from SkinLineBase, not from a length or angle base, so it inherits line behaviour.
/// </summary>
public class SkinNightAngle : SkinLineBase
{
	public SkinNightAngle(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinNightAngle result = new SkinNightAngle(element);
		result.Copy(this);
		return result;
	}
}
}
