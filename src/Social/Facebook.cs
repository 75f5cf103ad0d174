/*
 * Builds a Facebook feed-share dialog URL from the given fields and opens it in a dialog through
 * the intro screen. Sharing is offered only outside the school version.
 */
using UnityEngine;
using TalreLin.Geometry.Menus.Intro;

namespace TalreLin.Geometry.Social
{
    public class Facebook
    {
        private Facebook() { }

        public static bool CanFeatureFacebookShare(bool isSchoolVersion)
        {
            return !isSchoolVersion;
        }

        public static void OpenFacebookShare(string app_id, string link, string picture, string name, string caption, string description, string redirect_uri)
        {
            // Every field except app_id is URL-escaped before being appended as a query parameter.
            ScIntro.OpenUrl("https://www.facebook.com/dialog/feed?app_id=" + app_id + "&link=" + WWW.EscapeURL(link) + "&picture=" + WWW.EscapeURL(picture) + "&name=" + WWW.EscapeURL(name) + "&caption=" + WWW.EscapeURL(caption) + "&description=" + WWW.EscapeURL(description) + "&redirect_uri=" + WWW.EscapeURL(redirect_uri), "Facebook Share", _InDialog: true);
        }
    }
}
