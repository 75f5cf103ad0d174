/*
 * A background-only skin that loads its two textures from Skin/Porte in Resources.
 */
using UnityEngine;

namespace TalreLin.Geometry.Skins.Porte
{
public class SkinPorteBackGround : SkinBackGroundBase
{
	public override void LoadBackGround()
	{
		m_TexBackGround = Resources.Load<Texture2D>("Skin/Porte/BackGround");
		m_TexForeGround = Resources.Load<Texture2D>("Skin/Porte/ForeGround");
	}
}
}
