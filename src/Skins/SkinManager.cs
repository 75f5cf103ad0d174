/*
 * Singleton that owns one prototype skin per element kind for the current visual style and hands
 * out clones of them. SetStyle swaps the whole set of prototypes by style name and loads the new
 * background. Elements then call the GetNew methods so each gets its own copy. A debug console
 * command, "skin", flips between the Night and Day styles.
 */
using TalreLin.Geometry.Skins.Day;
using TalreLin.Geometry.Skins.Picmin;
using TalreLin.Geometry.Skins.Porte;
using TalreLin.Geometry.Skins.Mario;
using TalreLin.Geometry.Skins.Mondrian;
using TalreLin.Geometry.Skins.Nigth;
using UnityEngine;
using TalreLin.Geometry.Debugging;
using TalreLin.Geometry.Menus;
using TalreLin.Geometry.Core.Levels;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Skins
{
public class SkinManager
{
	public enum EditorDisplayMode
	{
		Normal,
		Rubber,
		Draw,
	}
	;
	/// <summary>
	/// SetStyle also accepts "Default", which is not in this list.
	/// </summary>
	public string[] styles =new string[]
	{
	    "Mondrian",
        "Picmin",
        "Mario",
        "Porte",
        "Day",
        "Night"
    };
	private string style ="";
	private static SkinManager instance;

	public static SkinManager Instance
	{
		get
		{
			// Creates the manager on first access; the constructor also stores itself into
			// instance.
			return instance != null ? instance : (instance=new SkinManager());
		}
	}

	public SkinManager()
	{
		instance =this;
		// The starting style is Night; because style begins empty, this call never hits the early
		// return.
		instance.SetStyle("Night");
		MonoSingleton<DebugConsoleManager>.Instance.AddConsoleCallback("skin", ConsoleToggleStyle);
	}
	

	private SkinBackGroundBase backgroundSkin;
	private SkinPntBase pointSkin;
	private SkinLineBase lineSkin;
	private SkinLengthBase lengthSkin;
	private SkinNightAngle angleSkin;


	public void SetEditorDisplayMode(EditorDisplayMode mode)
	{
		// Tinting only applies while the level is in editor mode; otherwise the call is ignored.
		if (LevelController.instance.mode == LevelController.Mode.Editor)
		{
			backgroundSkin.SetEditorDisplayMode(mode);
		}
	}
	
	public void ConsoleToggleStyle(string[] _Params)
	{
		// Any style other than Night switches to Night.
		SetStyle(style=="Night" ? "Day" : "Night");
		ScBase.m_ScBaseInst.CheckGodRaysFx();
	}

	public void SetStyle(string style)
	{
		// Re-selecting the current style keeps the existing prototypes and does not reload the
		// background.
		if (style == this.style)	
			return;

		// The name is stored even when no case below matches, in which case the previous
		// prototypes stay.
		this.style =style;
		// Every style uses the same Night angle skin, rebuilt on each change.
		angleSkin = new SkinNightAngle(null);
		switch (this.style)
		{
        case "Default":
            backgroundSkin = new SkinBackGroundBase();
            pointSkin = new SkinPntBase(null);
            lineSkin = new SkinLineBase(null);
            lengthSkin = new SkinLengthBase(null);
            break;
        case "Mondrian":
            backgroundSkin = new SkinMondrianBackGround();
            pointSkin = new SkinMondrianPnt(null);
            lineSkin = new SkinMondrianLine(null);
            lengthSkin = new SkinPicminLength(null);
            break;
        case "Picmin":
            backgroundSkin = new SkinPicminBackGround();
            pointSkin = new SkinPicminPnt(null);
            lineSkin = new SkinPicminLine(null);
            lengthSkin = new SkinPicminLength(null);
            break;
        case "Mario":
            backgroundSkin = new SkinMarioBackGround();
            pointSkin = new SkinMarioPnt(null);
            lineSkin = new SkinMarioLine(null);
            lengthSkin = new SkinPicminLength(null);
            break;
        case "Porte":
            backgroundSkin = new SkinPorteBackGround();
            pointSkin = new SkinMarioPnt(null);
            lineSkin = new SkinMarioLine(null);
            lengthSkin = new SkinPicminLength(null);
            break;
		case "Day":
			backgroundSkin = new SkinDayBackGround();
			pointSkin = new SkinDayPnt(null);
			lineSkin = new SkinDayLine(null);
			lengthSkin = new SkinDayLength(null);
			break;
		case "Night":
			backgroundSkin = new SkinNightBackGround();
			pointSkin = new SkinNightPnt(null);
			lineSkin = new SkinNightLine(null);
			lengthSkin = new SkinNightLength(null);
			break;
		}
		// Prototypes are created with a null element; only the background needs loading here.
		backgroundSkin.LoadBackGround();			
	}
    public void UpdateBackground(){
        backgroundSkin.LoadBackGround();
    }

	public string GetStyle()
	{
		return style;
	}
	
	public bool IsMondrianStyle()
	{
		return style=="Mondrian";
	}

	public SkinBackGroundBase GetSkinBackGround()
	{
		return backgroundSkin;
	}

	public SkinPntBase GetNewSkinPnt()
	{
		// Returns a copy made by the prototype's virtual Clone, so callers never share the
		// prototype's state.
		return (SkinPntBase)pointSkin.Clone();
	}
	
	public SkinLineBase GetNewSkinLine()
	{
		return (SkinLineBase)lineSkin.Clone();
	}
	
	public SkinLengthBase GetNewSkinLength()
	{
		return (SkinLengthBase)lengthSkin.Clone();
	}

	public SkinNightAngle GetNewSkinAngle()
	{
		return (SkinNightAngle)angleSkin.Clone();
	}
}
}
