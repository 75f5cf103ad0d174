/*
 * Line skin variant that keeps full opacity and uses a single atlas row at speed 1 in every state,
 * while its Clone and Copy carry over the line skin settings.
 */
using UnityEngine;

using TalreLin.Geometry.Utilities;
using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Skins
{
public class SkinLengthBase : SkinLineBase
{
	public SkinLengthBase(ElementBase element) : base(element)
	{
		m_DoDecreaseOpacity =false;
	}
	
	public override SkinBase Clone()
	{
		SkinLengthBase result =new SkinLengthBase(element);
		result.Copy(this);
		return result;
	}
	
	public void Copy(SkinLengthBase _Src)
	{
		base.Copy(_Src);
	}

	public override int GetNbAtlasLine()
	{
		return 1;
	}
	public override float GetAtlasSpeed()
	{
		return 1;
	}
}
}
