// Stand-in for UnityEngine (Unity can't run here): Resources.Load from a Resources folder next to the program.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Resources
{
    private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

    public static T Load<T>(string path) where T : Object => Load(path) as T;

    public static Object Load(string path)
    {
        if (path == null)
        {
            return null;
        }
        if (cache.TryGetValue(path, out Object cached) && cached)
        {
            return cached;
        }
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        Object result = null;
        if (File.Exists(file + ".png"))
        {
            result = LoadPng(file + ".png");
        }
        else if (File.Exists(file + ".mat"))
        {
            result = new Material();
        }
        else if (File.Exists(file + ".json"))
        {
            result = new TextAsset(File.ReadAllText(file + ".json"));
        }
        if (result != null)
        {
            result.name = path;
            cache[path] = result;
        }
        return result;
    }

    internal static void ClearCache() => cache.Clear();

    private static Texture2D LoadPng(string file)
    {
        byte[] header = new byte[24];
        int read;
        using (FileStream stream = File.OpenRead(file))
        {
            read = stream.ReadAtLeast(header, header.Length, false);
        }
        int width = read == 24 ? BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)) : 0;
        int height = read == 24 ? BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)) : 0;
        // Keeps only a size read from the file's header. The pixels are not decoded and read as
        // black, whereas a texture loaded by Unity holds the image.
        return new Texture2D(width, height, true);
    }
}
