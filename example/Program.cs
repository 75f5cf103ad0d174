// The engine's part: makes the scene object, runs frames and feeds the input typed on standard input.
using System;
using UnityEngine;
using TalreLin.Geometry.Display;
using TalreLin.Geometry.Menus;

public static class Program
{
    public static void Main()
    {
        Screen.SetResolution( 1024, 768, false );
        GameObject scene = null;
        string line;
        // Each input line is one command: the first word names it and the remainder is its
        // argument. The loop stops at end of input or at `quit`.
        while( ( line = Console.ReadLine() ) != null )
        {
            // The count of 2 keeps everything after the first word as one argument. For example,
            // "down 10 20" gives "down" and "10 20".
            string[] words = line.Trim().Split( ' ', 2, StringSplitOptions.RemoveEmptyEntries );
            if( words.Length == 0 ) continue;
            string arg = words.Length > 1 ? words[1] : "";
            if( words[0] == "quit" ) break;
            if( words[0] == "screen" )
            {
                string[] size = arg.Split( ' ' );
                Screen.SetResolution( int.Parse( size[0] ), int.Parse( size[1] ), false );
                continue;
            }
            // The scene is made by the first command other than `quit` or `screen`, so a leading
            // `screen` command takes effect before the components are added. An unknown command
            // still creates the scene.
            if( scene == null )
            {
                scene = new GameObject( "Scene" );
                scene.AddComponent<ScreenManager>();
                scene.AddComponent<ScBase>();
            }
            switch( words[0] )
            {
            case "down":
            case "move":
            case "up":
                string[] pos = arg.Split( ' ' );
                // The typed y counts from the top of the window and is stored counted from the
                // bottom. At height 768, "down 100 68" sets y to 700.
                UnityEngine.Input.SetMousePosition( new Vector3( float.Parse( pos[0] ), Screen.height - float.Parse( pos[1] ), 0 ) );
                // The button is held for `down` and `move` and released for `up`. Each of these
                // commands runs exactly one frame.
                UnityEngine.Input.SetButton( "Fire1", words[0] != "up" );
                EngineLoop.RunFrame();
                break;
            case "type":
                // The appended newline ends the typed line, so a reader that acts on line ends, as
                // DebugConsoleManager does, gets the line in this same frame.
                UnityEngine.Input.SetInputString( arg + "\n" );
                EngineLoop.RunFrame();
                break;
            case "frames":
                // The count is parsed again on each pass. "frames 0" runs no frame, and a
                // non-number throws.
                for( int i = 0; i < int.Parse( arg ); i++ ) EngineLoop.RunFrame();
                break;
            case "draw":
                // The trace writer is set for this one frame only and is cleared right after it.
                EngineLoop.Trace = Console.Out;
                EngineLoop.RunFrame();
                EngineLoop.Trace = null;
                break;
            default:
                Console.WriteLine( "Unknown command: " + words[0] );
                break;
            }
        }
    }
}
