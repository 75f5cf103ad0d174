// Stand-in for UnityEngine (Unity can't run here): GUI and Graphics draw calls write a text trace, Graphics.Blit and GL fill pixels.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine;

public enum TextAnchor { UpperLeft }

public class GUIStyle
{
    public TextAnchor alignment;

}

public static class GUI
{
    public static Color color { get; set; } = Color.white;
    public static float rotation { get; internal set; }

    public static void Box(Rect position, string text) => Write("GUI.Box", position, Quote(text), true);
    public static void DrawTexture(Rect position, Texture image) => Write("GUI.DrawTexture", position, NameOf(image), true);
    public static void Label(Rect position, string text) => Write("GUI.Label", position, Quote(text), true);
    /// <summary>
    /// The style is ignored in this stub; Unity lays the label out with it.
    /// </summary>
    public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);

    internal static string NameOf(Texture texture) => texture is null ? "null" : texture.name;

    private static string Quote(string text) => "\"" + text + "\"";

    internal static void Write(string call, Rect rect, string what, bool withColor)
    {
        if (EngineLoop.Trace == null)
        {
            return;
        }
        string line = call + " " + rect + " " + what;
        if (withColor && color != Color.white)
        {
            line += " color " + color;
        }
        if (rotation != 0f)
        {
            line += " rotation " + rotation.ToString("F1", CultureInfo.InvariantCulture);
        }
        EngineLoop.Trace.WriteLine(line);
    }
}

public static class GUIUtility
{
    /// <summary>
    /// Adds the angle to a traced rotation and ignores the pivot; Unity rotates GUI.matrix about
    /// the pivot point.
    /// </summary>
    public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.rotation += angle;
}

public static class Graphics
{
    public static void Blit(Texture source, RenderTexture dest)
    {
        if (dest == null)
        {
            return;
        }
        for (int j = 0; j < dest.height; j++)
        {
            for (int i = 0; i < dest.width; i++)
            {
                Color c = Color.black;
                if (source != null && source.width > 0 && source.height > 0)
                {
                    c = source.Sample(i * source.width / dest.width, j * source.height / dest.height);
                }
                dest.Fill(i, j, c);
            }
        }
    }

    public static void DrawTexture(Rect screenRect, Texture texture)
    {
        GUI.Write("Graphics.DrawTexture", screenRect, GUI.NameOf(texture), false);
    }

    /// <summary>
    /// The source rect and the borders are ignored here; Unity draws that part of the texture and
    /// leaves the borders unscaled.
    /// </summary>
    public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder,
        int topBorder, int bottomBorder) => DrawTexture(screenRect, texture);
}

public static class GL
{
    public const int TRIANGLES = 4;

    private static readonly List<Vector3> vertices = new List<Vector3>();
    private static readonly List<UnityEngine.Color> vertexColors = new List<UnityEngine.Color>();
    private static UnityEngine.Color current = UnityEngine.Color.white;
    private static int mode = -1;

    /// <summary>
    /// Empty in this stub; Unity saves the matrices for PopMatrix to restore.
    /// </summary>
    public static void PushMatrix()
    {
    }

    public static void PopMatrix()
    {
    }

    public static void LoadPixelMatrix()
    {
    }

    public static void Begin(int mode)
    {
        GL.mode = mode;
        vertices.Clear();
        vertexColors.Clear();
    }

    public static void Color(UnityEngine.Color c) => current = c;

    public static void Vertex3(float x, float y, float z)
    {
        vertices.Add(new Vector3(x, y, z));
        vertexColors.Add(current);
    }

    public static void End()
    {
        RenderTexture target = RenderTexture.active;
        // Only TRIANGLES mode draws here, each triangle filled with its first vertex's colour;
        // Unity also draws GL.LINES, GL.QUADS and its other modes.
        if (mode == TRIANGLES && target != null)
        {
            for (int k = 0; k + 2 < vertices.Count; k += 3)
            {
                FillTriangle(target, vertices[k], vertices[k + 1], vertices[k + 2], vertexColors[k]);
            }
        }
        vertices.Clear();
        vertexColors.Clear();
        mode = -1;
    }

    internal static void Reset()
    {
        vertices.Clear();
        vertexColors.Clear();
        current = UnityEngine.Color.white;
        mode = -1;
    }

    private static double Edge(Vector3 a, Vector3 b, double px, double py) => ((double)b.x - a.x) * (py - a.y) - ((double)b.y - a.y) * (px - a.x);

    private static void FillTriangle(RenderTexture target, Vector3 a, Vector3 b, Vector3 c, UnityEngine.Color color)
    {
        int minX = (int)Math.Max(0, Math.Floor(Math.Min(a.x, Math.Min(b.x, c.x))));
        int minY = (int)Math.Max(0, Math.Floor(Math.Min(a.y, Math.Min(b.y, c.y))));
        int maxX = (int)Math.Min(target.width - 1, Math.Ceiling(Math.Max(a.x, Math.Max(b.x, c.x))));
        int maxY = (int)Math.Min(target.height - 1, Math.Ceiling(Math.Max(a.y, Math.Max(b.y, c.y))));
        for (int j = minY; j <= maxY; j++)
        {
            for (int i = minX; i <= maxX; i++)
            {
                double w0 = Edge(a, b, i + 0.5, j + 0.5);
                double w1 = Edge(b, c, i + 0.5, j + 0.5);
                double w2 = Edge(c, a, i + 0.5, j + 0.5);
                if ((w0 >= 0 && w1 >= 0 && w2 >= 0) || (w0 <= 0 && w1 <= 0 && w2 <= 0))
                {
                    target.Fill(i, j, color);
                }
            }
        }
    }
}
