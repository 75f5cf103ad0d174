// Stand-in for UnityEngine (Unity can't run here): logging, application and web helpers.
using System;
using System.IO;
using System.Net;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) => Console.Out.WriteLine(message);
    public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
}

public static class Application
{
    public static string persistentDataPath
    {
        get
        {
            string path = Path.Combine(Path.GetTempPath(), "geometry-data");
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// Only prints the URL, whereas Unity opens it with the system's browser or handler.
    /// </summary>
    public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL " + url);
}

public class WWW
{
    public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
}
