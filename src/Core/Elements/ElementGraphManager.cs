/*
 * Keeps the level's elements in the order they were added. It hands out copies of the list, or one
 * element looked up by ID.
 */
using System.Collections.Generic;

namespace TalreLin.Geometry.Core.Elements
{
    /// <summary>
    /// Holds the level's elements.
    /// </summary>
    public class ElementGraphManager
    {
        private readonly List<ElementBase> m_LElt = new List<ElementBase>();

        public void AddElement( ElementBase _elt )
        {
            m_LElt.Add( _elt );
        }

        public List<ElementBase> GetFullElements( bool _withHidden )
        {
            // Callers get a new list, so adding to it or removing from it leaves the graph as it
            // was. The elements themselves are shared.
            return new List<ElementBase>( m_LElt );
        }

        public ElementBase GetEltByID( string _id )
        {
            // Gives null when no element has the ID, and the earliest added element when several
            // share it.
            return m_LElt.Find( e => e.m_ID == _id );
        }
    }
}
