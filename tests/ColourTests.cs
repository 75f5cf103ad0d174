/*
 * Tests the HSV colour type: conversion to RGB, the shader materials built from it, its JSON round
 * trip and equality. It also tests how MaterialManager animates the material of a constructed
 * line.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Display;
using J = TalreLin.Geometry.Json.Json;

public class ColourTests
{
    [Fact]
    public void HSV_ComputeRGB()
    {
        // g is the grey that HSV(40,0,90) gives on every channel; s is a saturation reused at hues
        // 0 and 90.
        float g = 0.8f / Mathf.Sqrt(3), s = 100 * Mathf.PI;
        // With saturation 0, every channel gets the same grey value g.
        Assert.Equal(new Color(g, g, g, 1), new HSV(40, 0, 90).ComputeRGB());
        Color c = new HSV(0, s).ComputeRGB();
        // At hue 0, red sits 1/√6 above g, while green and blue each sit 0.5/√6 below it.
        Assert.Equal(g + 1 / Mathf.Sqrt(6), c.r, 4);
        Assert.Equal(g - 0.5f / Mathf.Sqrt(6), c.g, 4);
        Assert.Equal(c.g, c.b, 4);
        // With the argument 0.5, the grey base becomes 0.5/√3; at hue 90 red gets no chroma, and
        // green adds 0.5/√2.
        c = new HSV(90, s).ComputeRGB(0.5f);
        Assert.Equal(0.5f / Mathf.Sqrt(3), c.r, 4);
        Assert.Equal(0.5f / Mathf.Sqrt(3) + 0.5f / Mathf.Sqrt(2), c.g, 4);
        // Twenty times the saturation clamps to pure opaque red.
        Assert.Equal(new Color(1, 0, 0, 1), new HSV(0, 20 * s).ComputeRGB());
    }

    [Fact]
    public void HSV_Materials()
    {
        TestScene.ResetEngine();
        // The static and instance forms agree: hue 180 becomes π, chroma 100 becomes 0.5/π, and
        // value 50 becomes 0.5.
        Material m = HSV.CreateHSVMaterial(180, 100, 50), m2 = new HSV(180, 100, 50).CreateHSVMaterial();
        foreach (var x in new[] { m, m2 })
        {
            Assert.Equal(Mathf.PI, x.GetFloat("_DecalHue"), 4);
            Assert.Equal(0.5f / Mathf.PI, x.GetFloat("_DecalChroma"), 4);
            Assert.Equal(0.5f, x.GetFloat("_DecalValue"), 4);
        }
        var h = new HSV(0.2f, 0.3f, 0.4f);
        Material a = h.GetMaterial(), b = h.GetMaterial();
        // GetMaterial builds a new material on each call and copies h, s and v unscaled.
        Assert.NotSame(a, b);
        Assert.Equal(new[] { 0.2f, 0.3f, 0.4f }, System.Array.ConvertAll(new[] { "_DecalHue", "_DecalChroma", "_DecalValue" }, a.GetFloat));
        // The shared resource gains no _DecalHue property, so the values above were not written
        // into the loaded asset.
        Assert.False(((Material)Resources.Load("Skin/Picmin/Fx/ChangeHueMat")).HasProperty("_DecalHue"));
        var p = HSV.CreateFromPhotoShop(180, 0, 50);
        // Saturation argument 0 still gives s = 1.
        Assert.Equal(new[] { Mathf.PI, 1f, 0.5f }, new[] { p.h, p.s, p.v });
    }

    [Fact]
    public void HSV_JsonAndEquality()
    {
        var h = new HSV(12.5f, 0.1f, 7);
        string text = h.Serialize();
        Assert.Contains("\"s\"", text);
        HSV back = new HSV().Deserialize((Dictionary<string, object>)J.Deserialize(text));
        Assert.Equal(new[] { 12.5f, 0.1f, 7f }, new[] { back.h, back.s, back.v });
        // When only "s" is present, given as a double, the existing h and v are kept.
        back = new HSV(1, 2, 3).Deserialize(new Dictionary<string, object> { ["s"] = 5.0 });
        Assert.Equal(new[] { 1f, 5f, 3f }, new[] { back.h, back.s, back.v });
        // These cases show equality compares h and s but not v, and that comparing with a non-HSV
        // object gives false.
        Assert.Equal(new HSV(1, 5, 0), back);
        Assert.NotEqual(new HSV(2, 5, 3), back);
        Assert.NotEqual(new HSV(1, 4, 3), back);
        Assert.False(back.Equals("1,5,3"));
    }

    [Fact]
    public void MatLine_AnimatesOffsetAndSetsColour()
    {
        TestScene.ResetEngine();
        var line = new MaterialManager.MatLine(new Material());
        var mm = MaterialManager.Instance;
        try
        {
            // Assigning m_Constructed sets _PourcentHidden to 100 and _InvertThreshold to -1 at
            // once.
            mm.m_Constructed = line;
            Assert.Equal(100f, line.material.GetFloat("_PourcentHidden"));
            Assert.Equal(-1f, line.material.GetFloat("_InvertThreshold"));
            TestScene.Frames(60);
            mm.UpdateMat();
            // After 60 frames the offset is 30 and the divider 56; after 90 more frames the offset
            // is only 35.
            Assert.Equal(30f, line.material.GetFloat("_UVOffset"));
            Assert.Equal(56f, line.material.GetFloat("_UVDivider"));
            TestScene.Frames(90);
            mm.UpdateMat();
            Assert.Equal(35f, line.material.GetFloat("_UVOffset"));
            line.nbAtlasLine = 1;
            mm.UpdateMat();
            // With one atlas line the offset stays at 0.
            Assert.Equal(0f, line.material.GetFloat("_UVOffset"));
            line.SetColor(Color.red);
            Assert.Equal(Color.red, line.material.GetColor("_Color"));
            Assert.Equal(Color.red, line.material.GetColor("_EmisColor"));
        }
        finally
        {
            // The manager is a shared instance, so its line is cleared even if an assertion fails.
            mm.m_Constructed = null;
        }
    }
}
