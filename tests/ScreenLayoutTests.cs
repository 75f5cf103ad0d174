/*
 * Tests that ScreenManager detects the screen ratio and sets a 1024-wide standard screen whose
 * height follows that ratio. It also tests how GUIRect, RealRect and ScreenRect convert between
 * that standard space and real pixels, with and without zoom. Boot resets the engine, sets the
 * resolution and adds a new ScreenManager.
 */
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Display;
using G = TalreLin.Geometry.Utilities.GUIUtility;
using R = TalreLin.Geometry.Display.ScreenManager.RATIO;

public class ScreenLayoutTests
{
    static void Boot(int w, int h)
    {
        TestScene.ResetEngine();
        Screen.SetResolution(w, h, false);
        new GameObject().AddComponent<ScreenManager>();
    }

    [Fact]
    public void ScreenManager_DetectsRatioAndStandardRect()
    {
        try
        {
            // 4:3, 16:9 and 16:10 give standard heights 768, 576 and 640, with the zoom position
            // at the centre.
            foreach (var (w, h, r, sh) in new[] { (2048, 1536, R.W4H3, 768f), (1920, 1080, R.W16H9, 576f), (2560, 1600, R.W16H10, 640f) })
            {
                Boot(w, h);
                Assert.Equal(r, ScreenManager.m_Ratio);
                Assert.Equal(new Rect(0, 0, 1024, sh), ScreenManager.ScreenStandard);
                Assert.Equal(new Vector2(1024, sh), G.IpadScreen);
                Assert.Equal(new Vector2(512, sh / 2), G.zoomPosition);
            }
            Screen.SetResolution(2436, 1125, false);
            EngineLoop.RunFrame();
            Assert.Equal(R.Unknown, ScreenManager.m_Ratio);
            // 2436x1125 matches no ratio. After one frame, with no new manager, the height becomes
            // 1024/2436×1125, about 472.9.
            Assert.Equal(1024f / 2436 * 1125, ScreenManager.ScreenStandard.height, 3);
            Assert.Equal(1024f / 2436 * 1125, G.IpadScreen.y, 3);
        }
        finally
        {
            // Leaves the default 1024x768 set up for later tests.
            Boot(1024, 768);
        }
    }

    [Fact]
    public void Rects_FollowScreenAndZoom()
    {
        try
        {
            Boot(2048, 1536);
            var g = new GUIRect(new Vector2(0.5f, 0.5f), new Vector2(200, 100), new Vector2(10, 0), new Vector2(2, 1));
            // Anchor 0.5, width 200 scaled by 2 to 400, and offset 10: x = 512 − 200 + 10 = 322
            // and y = 384 − 50 = 334.
            Assert.Equal(new Rect(322, 334, 400, 100), g.OriginRect);
            // At 2048x1536 the screen rect is the origin rect doubled.
            Assert.Equal(new Rect(644, 668, 800, 200), g.ScreenRect);
            Assert.True(g.ContainsScreenPnt(new Vector2(650, 700)));
            // A rect built from a Rect is taken as centred on its position: 512 − 100 = 412.
            Assert.Equal(new Rect(412, 334, 200, 100), new GUIRect(new Rect(512, 384, 200, 100)).OriginRect);

            var real = new RealRect(new Rect(512, 384, 10, 10));
            Assert.Equal(new Rect(1024, 768, 20, 20), real.ScreenRect);
            G.zoomFactor = 2;
            G.zoomPosition = new Vector2(412, 384);
            // x = ((512 − 412) × 2 + 512) × 2 = 1424; the size is scaled by the zoom and the
            // screen, to 40.
            Assert.Equal(new Rect(1424, 768, 40, 40), real.ScreenRect);
            Assert.Equal(new Rect(512, 384, 10, 10), real.OriginRect);

            var s = new ScreenRect(new Rect(10, 20, 30, 40));
            Screen.SetResolution(1024, 768, false);
            // The screen rect was cached at 2048 wide, so it stays doubled until ClearCache.
            Assert.Equal(new Rect(20, 40, 60, 80), s.GetScreenRect());
            s.ClearCache();
            Assert.Equal(new Rect(10, 20, 30, 40), s.GetScreenRect());
        }
        finally
        {
            Boot(1024, 768);
            G.zoomFactor = 1;
        }
    }
}
