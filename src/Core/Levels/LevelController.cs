/*
 * Each controller sets itself as the static instance when it is made. It loads a named level by
 * reading a JSON array from a text asset, building each object into an element through
 * ElementFactory, and adding the elements to the graph in file order.
 */
using System.Collections.Generic;
using UnityEngine;
using TalreLin.Geometry.Core.Elements;

namespace TalreLin.Geometry.Core.Levels
{
    /// <summary>
    /// Loads a level's elements from Resources/Levels into the graph.
    /// </summary>
    public class LevelController
    {
        public enum Mode { Game, Editor }

        public static LevelController instance;

        public Mode mode;
        private readonly ElementGraphManager m_Graph;

        public LevelController( Mode _mode, ElementGraphManager _graph )
        {
            // A controller made later replaces an earlier one as instance.
            instance = this;
            mode = _mode;
            m_Graph = _graph;
        }

        public void LoadLevel( string _name )
        {
            TextAsset level = Resources.Load<TextAsset>( "Levels/" + _name );
            // The top-level JSON must be an array whose items are objects. Any other shape fails a
            // cast and throws.
            foreach( object data in (List<object>)Json.Json.Deserialize( level.text ) )
            {
                m_Graph.AddElement( ElementFactory.Instance.Deserialize( (Dictionary<string, object>)data ) );
            }
        }
    }
}
