/*
 * Picmin-style skins. The background loads its background and foreground textures from Skin/Picmin
 * in Resources. The point, line and length skins each clone by constructing the same type on the
 * element and then calling Copy with the original, so the clone keeps its Picmin type.
 */
using UnityEngine;
using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Skins.Picmin
{
public class SkinPicminBackGround : SkinBackGroundBase
{
	public override void LoadBackGround()
	{
		m_TexBackGround = Resources.Load<Texture2D>("Skin/Picmin/BackGround");
		m_TexForeGround = Resources.Load<Texture2D>("Skin/Picmin/ForeGround");
	}
}

public class SkinPicminPnt : SkinPntBase
{
	public SkinPicminPnt(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinPicminPnt result = new SkinPicminPnt(element);
		result.Copy(this);
		return result;
	}
}

public class SkinPicminLine : SkinLineBase
{
	public SkinPicminLine(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinPicminLine result = new SkinPicminLine(element);
		result.Copy(this);
		return result;
	}
}

public class SkinPicminLength : SkinLengthBase
{
	public SkinPicminLength(ElementBase element) : base(element) { }

	public override SkinBase Clone()
	{
		SkinPicminLength result = new SkinPicminLength(element);
		result.Copy(this);
		return result;
	}
}
}
