// Stand-in for UnityEngine (Unity can't run here): textures with real pixels.
using System;

namespace UnityEngine;

public enum FilterMode { Point, Bilinear }
public enum TextureFormat { ARGB32 }
public enum RenderTextureFormat { ARGB32 }
public enum RenderTextureReadWrite { Default }

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
    public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

    internal virtual Color Sample(int x, int y) => Color.black;

    internal static Color[] NewPixels(int count, Color fill)
    {
        var pixels = new Color[count];
        Array.Fill(pixels, fill);
        return pixels;
    }
}

public class Texture2D : Texture
{
    private Color[] pixels;
    private readonly bool placeholder;

    public Texture2D(int width, int height) => (this.width, this.height) = (width, height);

    public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
    {
    }

    internal Texture2D(int width, int height, bool placeholder) : this(width, height) => this.placeholder = placeholder;

    private Color[] Pixels => pixels ??= NewPixels(width * height, placeholder ? Color.black : Color.clear);

    public Color GetPixel(int x, int y)
    {
        if (width <= 0 || height <= 0)
        {
            return Color.clear;
        }
        x = Math.Clamp(x, 0, width - 1);
        y = Math.Clamp(y, 0, height - 1);
        return Pixels[y * width + x];
    }

    public void SetPixel(int x, int y, Color color)
    {
        if (x >= 0 && y >= 0 && x < width && y < height)
        {
            Pixels[y * width + x] = color;
        }
    }

    public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
    {
        // With no active RenderTexture nothing is copied, whereas Unity then reads from the
        // screen.
        RenderTexture src = RenderTexture.active;
        if (src == null)
        {
            return;
        }
        int sx = (int)source.x;
        int sy = (int)source.y;
        for (int j = 0; j < (int)source.height; j++)
        {
            for (int i = 0; i < (int)source.width; i++)
            {
                if (src.InBounds(sx + i, sy + j))
                {
                    SetPixel(destX + i, destY + j, src.Sample(sx + i, sy + j));
                }
            }
        }
    }

    /// <summary>
    /// The empty body leaves the pixel array as the only copy of the pixels, whereas Unity's Apply
    /// uploads the changes to the GPU.
    /// </summary>
    public void Apply()
    {
    }

    internal override Color Sample(int x, int y) => pixels == null && placeholder ? Color.black : GetPixel(x, y);
}

public class RenderTexture : Texture
{
    internal Color[] pixels;

    public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
    {
        (this.width, this.height) = (width, height);
        pixels = new Color[width * height];
    }

    public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        : this(width, height, depth, format)
    {
    }

    public static RenderTexture active { get; set; }
    public bool useMipMap { get; set; }

    /// <summary>
    /// Zeroes the pixels and keeps the array, whereas Unity's Release frees the texture's GPU
    /// memory.
    /// </summary>
    public void Release() => Array.Clear(pixels);

    internal bool InBounds(int x, int y) => x >= 0 && y >= 0 && x < width && y < height;

    internal override Color Sample(int x, int y) => pixels[y * width + x];

    internal void Fill(int x, int y, Color color) => pixels[y * width + x] = color;
}
