/*
 * Tests display components that act over frames. Each test resets the engine and advances time
 * with TestScene.Frames; AutoRotate shows that 60 frames make one second, since 90 degrees a
 * second turns 90 degrees in 60 frames. The cases cover a rising, fading text, rotation about the
 * up axis, particle self-destruction after emission stops, timed texture cycling, and sizing from
 * a texture.
 */
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Display;

public class EffectsTests
{
    [Fact]
    public void TextFadeAnimator_RisesFadesScalesThenDestroys()
    {
        TestScene.ResetEngine();
        var go = new GameObject();
        go.transform.position = new Vector3(10, 20, 0);
        var label = new GameObject();
        label.transform.parent = go.transform;
        label.AddComponent<Renderer>().material = new Material { color = Color.white };
        var fade = go.AddComponent<TextFadeAnimator>();
        fade.m_ShapeName = label.AddComponent<TextMesh>();
        // After 61 frames the object has risen about 15, sits at z -8 with unit scale, and the
        // label is partly faded.
        TestScene.Frames(61);
        Material mat = label.GetComponent<Renderer>().material;
        Assert.Equal(35f, go.transform.position.y, 0);
        Assert.Equal(-8f, go.transform.position.z);
        Assert.Equal(Vector3.one, go.transform.localScale);
        Assert.InRange(mat.color.a, 0.001f, 0.999f);
        // Still alive at 118 frames, destroyed by 122; it finishes 30 higher at y 50 and fully
        // transparent.
        TestScene.Frames(57);
        Assert.True(go);
        TestScene.Frames(4);
        Assert.False(go);
        Assert.Equal(new Vector3(10, 50, -8), go.transform.position);
        Assert.Equal(0f, mat.color.a);
    }

    [Fact]
    public void AutoRotate_TurnsAboutUp()
    {
        TestScene.ResetEngine();
        var r = new GameObject().AddComponent<AutoRotate>();
        r.speed = 90;
        TestScene.Frames(60);
        // Only the y angle changes; x stays 0.
        Assert.Equal(90f, r.transform.eulerAngles.y, 2);
        Assert.Equal(0f, r.transform.eulerAngles.x);
    }

    [Fact]
    public void ParticleSelfDestruction_WaitsTwoSecondsAfterEmissionStops()
    {
        TestScene.ResetEngine();
        var go = new GameObject();
        var ps = go.AddComponent<ParticleSystem>();
        go.AddComponent<ParticleSelfDestruction>();
        TestScene.Frames(200);
        ps.enableEmission = false;
        // After 200 frames of emission, 115 frames with emission off are not yet enough and 125
        // are, so the wait is about two seconds.
        TestScene.Frames(115);
        Assert.True(go);
        TestScene.Frames(10);
        Assert.False(go);

        go = new GameObject();
        ps = go.AddComponent<ParticleSystem>();
        go.AddComponent<ParticleSelfDestruction>();
        // Here emission is off for one frame, back on for 200, then off again.
        ps.enableEmission = false;
        TestScene.Frames(1);
        ps.enableEmission = true;
        TestScene.Frames(200);
        Assert.True(go);
        ps.enableEmission = false;
        TestScene.Frames(1);
        // One frame after the second stop the object is gone, so time spent emitting after the
        // first stop counted toward the wait.
        Assert.False(go);
    }

    [Fact]
    public void RendererTextureAnimator_CyclesByTime()
    {
        TestScene.ResetEngine();
        var go = new GameObject();
        var mat = go.AddComponent<Renderer>().material = new Material();
        var a = go.AddComponent<RendererTextureAnimator>();
        a.DeltaTime = 0.5f;
        for (int i = 0; i < 4; i++) a.LTexture.Add(new Texture2D(1, 1));
        // At 0.5 s per texture and four textures, 45, 135 and 200 frames in total are 0.75, 2.25
        // and 3.33 s. That is 1, 4 and 6 steps, which wrap to indices 1, 0 and 2.
        foreach (var (n, i) in new[] { (45, 1), (90, 0), (65, 2) })
        {
            TestScene.Frames(n);
            Assert.Same(a.LTexture[i], mat.mainTexture);
        }
    }

    [Fact]
    public void GUIResize_SizesAndPlacesFromTexture()
    {
        TestScene.ResetEngine();
        var go = new GameObject();
        go.AddComponent<Renderer>().material = new Material { mainTexture = new Texture2D(512, 390) };
        var g = go.AddComponent<GUIResize>();
        g.Init();
        Assert.Equal(new Vector3(51.2f, 1, 40), go.transform.localScale);
        // The 512x390 texture gives scale (51.2,1,40) and a position at half width and half
        // height, z -25.
        Assert.Equal(new Vector3(256, 195, -25), go.transform.localPosition);
        g.m_Side = GUIResize.GUISide.RIGHT;
        g.Init();
        // RIGHT mirrors x to -256.
        Assert.Equal(new Vector3(-256, 195, -25), go.transform.localPosition);
    }
}
