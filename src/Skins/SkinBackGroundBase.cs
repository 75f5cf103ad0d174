/*
 * Holds the textures of a skin's backdrop and paints them with immediate-mode GUI calls. A
 * subclass fills the texture fields in LoadBackGround, and each of the three Draw methods paints
 * whichever of its textures are set. One static switch turns all drawing off, and the editor
 * display mode only tints the main background.
 */
using UnityEngine;


using TalreLin.Geometry.Display;
using TalreLin.Geometry.Utilities;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;

namespace TalreLin.Geometry.Skins
{
public class SkinBackGroundBase
{
	protected Texture2D m_TexGoalBackGround;
	protected Texture2D m_TexBackGround;
	protected Texture2D m_TexBackGround2;
	protected Texture2D m_TexForeGround;
	protected Texture2D m_TexForeGround2;

	protected GUIRect m_GUIRct1;
	protected GUIRect m_GUIRct2;
	protected Rect m_RectGoalBackGround;

	public Rect RectGoalBackGround { get { return m_RectGoalBackGround; } }

	/// <summary>
	/// Static, so setting it false hides the backgrounds, masks and foregrounds of every skin
	/// instance at once.
	/// </summary>
	public static bool m_DrawBackGround =true;
	public SkinManager.EditorDisplayMode m_DisplayMode;

	public virtual void LoadBackGround() { }

	public void SetEditorDisplayMode(SkinManager.EditorDisplayMode _Mode)
	{
		m_DisplayMode = _Mode;
	}

	public virtual void DrawBackGround()
	{
		if (!m_DrawBackGround) return;
		if (m_TexBackGround!=null)
		{
			// Tints by editor mode: reddish in Rubber and bluish in Draw. GUI.color multiplies
			// everything drawn after it.
			switch (m_DisplayMode)
			{
			case SkinManager.EditorDisplayMode.Normal:
				GUI.color =Color.white;
				break;
			case SkinManager.EditorDisplayMode.Rubber:
				GUI.color =new Color(1, 0.6f, 0.6f);
				break;
			case SkinManager.EditorDisplayMode.Draw:
				GUI.color =new Color(0.6f, 0.6f, 1);
				break;
			}
			
			GUI.DrawTexture(GUIUtility.AdaptToScreenR(ScreenManager.ScreenStandard),m_TexBackGround);
			
			// Restores white so the tint does not carry into later GUI draws.
			GUI.color =Color.white;
		}
	}
	public virtual void	DrawBackGroundMask()
	{
		if (!m_DrawBackGround) return;
		if (m_TexBackGround2!=null)
		{
			GUI.DrawTexture(GUIUtility.AdaptToScreenR(ScreenManager.ScreenStandard),m_TexBackGround2);
		}
	}
	public virtual void DrawForeGround()
	{
		if (!m_DrawBackGround) return;
		if (m_TexForeGround!=null)
		{
			GUI.DrawTexture(GUIUtility.VisibleScreenFullScreen,m_TexForeGround);
		}
		if (m_TexForeGround2!=null)
		{
			GUI.DrawTexture(m_GUIRct2.ScreenRect,m_TexForeGround2);
		}
		if (m_TexGoalBackGround!=null)
		{
			GUI.DrawTexture(GUIUtility.AdaptToScreenR(m_RectGoalBackGround),m_TexGoalBackGround);
		}
	}
	public Texture2D GetTexBackGround()
	{
		return m_TexBackGround;
	}
}
}
