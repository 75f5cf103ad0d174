/*
 * Gathers the characters typed each frame into a pending line, which carries over between frames.
 * When a line end arrives, it splits the line on spaces and calls the callback registered for the
 * first word with the remaining words.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Utilities;

namespace TalreLin.Geometry.Debugging
{
    /// <summary>
    /// Collects typed keys; on Enter the first word names the command and the rest are its
    /// parameters.
    /// </summary>
    public class DebugConsoleManager : MonoSingleton<DebugConsoleManager>
    {
        private readonly Dictionary<string, Action<string[]>> m_DCallback = new Dictionary<string, Action<string[]>>();
        private string m_Line = "";

        public void AddConsoleCallback( string _cmd, Action<string[]> _cb )
        {
            // Registering the same command again replaces the earlier callback.
            m_DCallback[_cmd] = _cb;
        }

        void Update()
        {
            foreach( char c in UnityEngine.Input.inputString )
            {
                // Both characters end a line. So "\r\n" runs the line and then an empty line,
                // which RunLine ignores.
                if( c == '\n' || c == '\r' )
                {
                    RunLine( m_Line );
                    m_Line = "";
                }
                else
                {
                    m_Line += c;
                }
            }
        }

        private void RunLine( string _line )
        {
            // Repeated spaces are dropped. For example, "spawn  a b" runs "spawn" with ["a","b"].
            string[] words = _line.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
            if( words.Length == 0 ) return;
            if( m_DCallback.TryGetValue( words[0], out Action<string[]> cb ) )
            {
                // A command typed alone gets an empty array.
                cb( words[1..] );
            }
            else
            {
                Debug.LogWarning( "Unknown console command: " + words[0] );
            }
        }
    }
}
