using System.IO;
using UnityEngine;
using TalreLin.Geometry.Display;
using TalreLin.Geometry.Input;
using TalreLin.Geometry.Menus;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;

/// <summary>
/// Test helper: a clean engine, and the scene started the way the example starts it.
/// </summary>
public static class TestScene
{
    public static void ResetEngine()
    {
        EngineLoop.Reset();
        Screen.SetResolution( 1024, 768, false );
        GUIUtility.SetIpadScreen( new Vector2( 1024, 768 ) );
        GUIUtility.zoomFactor = 1;
        GUIUtility.zoomPosition = new Vector2( 512, 384 );
        MouseFinger.m_IsMultiTouch = false;
        MouseFingerAdv.m_MasterFinger = -1;
        new TouchPenManager();
    }

    /// <summary>
    /// Makes the scene object with ScreenManager then ScBase, and runs the frames.
    /// </summary>
    public static ScBase Start( int _frames = 1 )
    {
        ResetEngine();
        GameObject scene = new GameObject( "Scene" );
        scene.AddComponent<ScreenManager>();
        ScBase sc = scene.AddComponent<ScBase>();
        Frames( _frames );
        return sc;
    }

    public static void Frames( int _n )
    {
        for( int i = 0; i < _n; i++ ) EngineLoop.RunFrame();
    }

    /// <summary>
    /// One frame, returning its draw trace.
    /// </summary>
    public static string Draw()
    {
        StringWriter trace = new StringWriter();
        EngineLoop.Trace = trace;
        EngineLoop.RunFrame();
        EngineLoop.Trace = null;
        return trace.ToString();
    }

    /// <summary>
    /// The mouse at (x, y) in screen pixels from the top-left, held or not, for one frame.
    /// </summary>
    public static void Mouse( float _x, float _y, bool _held )
    {
        UnityEngine.Input.SetMousePosition( new Vector3( _x, Screen.height - _y, 0 ) );
        UnityEngine.Input.SetButton( "Fire1", _held );
        EngineLoop.RunFrame();
    }
}
