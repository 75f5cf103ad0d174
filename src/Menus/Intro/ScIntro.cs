using UnityEngine;

namespace TalreLin.Geometry.Menus.Intro
{
    public class ScIntro
    {
        /// <summary>
        /// Hands the URL to the platform.
        /// </summary>
        public static void OpenUrl( string _url, string _title, bool _InDialog = false )
        {
            Application.OpenURL( _url );
        }
    }
}
