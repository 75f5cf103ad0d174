/*
 * Builds save-file paths in a data folder under Unity's persistent data directory; e.g. profile id
 * 7 gives data/profile_7.json there. Nothing here creates the directory.
 */
using System.IO;
using UnityEngine;

namespace TalreLin.Geometry.Storage
{
    public class StorageUtility
    {
        public static string GetProfileSavePath(string profileId)
        {
            return Path.Combine(Application.persistentDataPath, "data", "profile_" + profileId + ".json");
        }

        public static string GetAppSavePath()
        {
            return Path.Combine(Application.persistentDataPath, "data", "app.json");
        }
    }
}
