/*
 * Keeps one shared, ordered list of character objects and drives them every frame. Update runs
 * each character. Draw paints the non-HUD characters and DrawHUD paints the HUD ones, both in list
 * order, so later entries land on top. Characters leave through RemoveCharacter or Reset, and both
 * call OnRemove on them. Init empties the list without that call.
 */
using System.Collections.Generic;

namespace TalreLin.Geometry.Core.Elements.Characters
{
    public class ElementCharacterManager
    {
        // singleton
        private static ElementCharacterManager instance;
        /// <summary>
        /// The instance is created on first read, so every caller shares it and its list.
        /// </summary>
        public static ElementCharacterManager Instance
        {
            get
            {
                if( instance == null )
                {
                    instance = new ElementCharacterManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// This static switch is checked only by Draw; DrawHUD ignores it.
        /// </summary>
        public static bool m_DrawEnabled	= true;
        
        /// <summary>
        /// List order is draw order: index 0 is painted first and the last entry ends up on top.
        /// </summary>
        private readonly List< ElementCharacterBase >   m_LEltCharacter  = new List< ElementCharacterBase >();


        public void Init()
        {
            m_LEltCharacter.Clear();
        }

        /// <summary>
        /// Returns false and leaves the list alone if the character is already there, so an entry
        /// never appears twice.
        /// </summary>
        public bool AddCharacter( ElementCharacterBase _Char )
        {
            if( !m_LEltCharacter.Contains( _Char ) )
            {
                m_LEltCharacter.Add( _Char );
                return true;
            }
            return false;
        }

        public bool RemoveCharacter( ElementCharacterBase _Char )
        {
            if( m_LEltCharacter.Contains( _Char ) )
            {
                // OnRemove runs while the character is still in the list.
                _Char.OnRemove();
                m_LEltCharacter.Remove( _Char );
                return true;
            }
            return false;
        }

        public void Reset()
        {
            for( int i=0; i < m_LEltCharacter.Count; i++ )
            {
                m_LEltCharacter[i].OnRemove();
            }
            m_LEltCharacter.Clear();
        }

    

        public void Update()
        {
            for( int i=0; i < m_LEltCharacter.Count; i++ )
            {
                m_LEltCharacter[i].Update();
            }
        }

        public void Draw()
        {
            // When collision print mode is on, no world character is drawn at all.
            if( ElementCollisionColorManager.m_PrintCollisionMode || !m_DrawEnabled )
            {
                return;
            }
            
            for( int i=0; i < m_LEltCharacter.Count; i++ )
            {
                if( !m_LEltCharacter[i].IsHUD() )
                {
                    m_LEltCharacter[i].Draw();
                }
            }
        }


        public void DrawHUD()
        {
            for( int i=0; i < m_LEltCharacter.Count; i++ )
            {
                if( m_LEltCharacter[i].IsHUD() )
                {
                    m_LEltCharacter[i].Draw();
                }
            }
        }


        /// <summary>
        /// A null element gives false. Otherwise the element's own character is passed on.
        /// </summary>
        public bool ShowCharacterOnTop( ElementBase element )
        {
            return element != null && this.ShowCharacterOnTop( element.GetCharacter() );
        }

        public bool ShowCharacterOnTop( ElementCharacterBase _char )
        {
            // So we can use it on character of Elements and we don't show a character that have been removed.
            if( _char != null && (m_LEltCharacter.Contains( _char )) )
            {
                // Removing and then re-adding moves the character to the end. For example, [A,B,C]
                // with B becomes [A,C,B], so B is drawn last and on top.
                m_LEltCharacter.Remove( _char );
                m_LEltCharacter.Add( _char );
                return true;
            }
            return false;
        }


         /// <summary>
         /// Builds a new list on each call, so callers can change it without touching the manager's
         /// list.
         /// </summary>
         public List< ElementCharacterBase > GetLHUDCharacter()
        {
            List< ElementCharacterBase > _LCharHUD = new List< ElementCharacterBase >();
            foreach( ElementCharacterBase _char in m_LEltCharacter )
            {
                if( _char.IsHUD() )
                {
                    _LCharHUD.Add( _char );
                }
            }
            return _LCharHUD;
        }


        public List< ElementCharacterBase > GetLNonHUDCharacter()
        {
            List< ElementCharacterBase > _LCharNonHUD = new List< ElementCharacterBase >();
            foreach( ElementCharacterBase _char in m_LEltCharacter )
            {
                if( !_char.IsHUD() )
                {
                    _LCharNonHUD.Add( _char );
                }
            }
            return _LCharNonHUD;
        }
    }
}
