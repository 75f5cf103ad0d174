/*
 * A lazily created singleton whose GUILabel draws text with a fresh GUIStyle aligned by the
 * anchor.
 */
using UnityEngine;

namespace TalreLin.Geometry.Utilities
{
    public class FontManager
    {
        private static FontManager instance;
        public static FontManager Instance { get { return instance ?? (instance = new FontManager()); } }

        /// <summary>
        /// A GUI label aligned by the anchor.
        /// </summary>
        public void GUILabel(Rect _r, string _text, int _fontIndex, TextAnchor _anchor, bool _bold, bool _shadow)
        {
            // A new GUIStyle is built on every call and sets only the alignment.
            GUI.Label(_r, _text, new GUIStyle { alignment = _anchor });
        }
    }
}
