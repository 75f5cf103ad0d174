/*
 * Tests input handling. MouseController turns mouse or touch input into a sequence of events. The
 * MouseFinger and MouseFingerAdv rect tests use top-left coordinates, and MouseMultiTouch tracks
 * events per finger. The Step helpers end the previous frame, set the input state and call Update
 * once, so each Step is one frame. Many flags are static and are reset in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TalreLin.Geometry.Input;
using Xunit;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;

public class MouseTests
{
    // Ends the last frame, sets the mouse (top-left pixels) and runs the controller once.
    public static MouseController Step( float _x, float _y, bool _held )
    {
        // The frame ends first, so Update sees only the input set below as current.
        EngineLoop.RunFrame();
        // Test positions are top-left pixels; Unity's mouse origin is bottom-left, so y is
        // flipped.
        UnityEngine.Input.SetMousePosition( new Vector3( _x, Screen.height - _y, 0 ) );
        UnityEngine.Input.SetButton( "Fire1", _held );
        MouseController.Instance.Update();
        return MouseController.Instance;
    }

    static MouseController Step( TouchPhase _p, float _x, float _y )
    {
        EngineLoop.RunFrame();
        // Every touch step uses finger ID 3.
        UnityEngine.Input.SetTouches( T( 3, _p, _x, _y ) );
        MouseController.Instance.Update();
        return MouseController.Instance;
    }

    static Touch T( int _id, TouchPhase _p, float _x, float _y )
    {
        return new Touch( _id, new Vector2( _x, Screen.height - _y ), _p );
    }

    static string Emit( MouseController _m )
    {
        // "-" means nothing was emitted this frame.
        return _m.m_DoEmit ? _m.m_CurrentEvt.m_Type.ToString() : "-";
    }

    [Fact]
    public void MouseController_MouseGivesEventsWithScreenAndRealPositions()
    {
        TestScene.ResetEngine();
        // At zoom 2 the real position moves by half the screen step: (100,100), (150,120) and
        // (200,140) give (306,242), (331,252) and (356,262).
        GUIUtility.zoomFactor = 2;
        try
        {
            MouseController m = Step( 100, 100, true );
            // The first held frame emits ClicUp, with the press point as both position and start.
            Assert.Equal( "ClicUp", Emit( m ) );
            Assert.Equal( new Vector2( 100, 100 ), m.m_CurrentEvt.m_MousePos );
            Assert.Equal( new Vector2( 306, 242 ), m.m_CurrentEvt.m_RealPos );
            Assert.Equal( new Vector2( 100, 100 ), m.m_CurrentEvt.m_MouseStartPos );
            // The second held frame gives LongClic and the third nothing; moving 50 pixels gives
            // DragStart.
            string s = Emit( Step( 100, 100, true ) ) + Emit( Step( 100, 100, true ) ) + Emit( Step( 150, 120, true ) );
            Assert.Equal( "LongClic-DragStart", s );
            Assert.Equal( new Vector2( 331, 252 ), m.m_CurrentEvt.m_StartRealPos );
            Assert.Equal( "DragMove", Emit( Step( 200, 140, true ) ) );
            // During the drag, the start position is where the drag began, not where the press
            // began.
            Assert.Equal( new Vector2( 150, 120 ), m.m_CurrentEvt.m_MouseStartPos );
            Assert.Equal( new Vector2( 356, 262 ), m.m_CurrentEvt.m_RealPos );
            Assert.Equal( "DragEnd", Emit( Step( 200, 140, false ) ) );
            // A release reported as DragEnd is no button release unless asked.
            Rect r = new Rect( 150, 100, 100, 100 );
            // The release at (200,140) lies inside r, but after a drag it only counts when the
            // second argument is false.
            Assert.False( MouseFinger.TestButtonUp( r ) );
            Assert.True( MouseFinger.TestButtonUp( r, false ) );
            // No DragEnd after a plain click, nor right after DragStart.
            s = Emit( Step( 10, 10, true ) ) + Emit( Step( 10, 10, false ) );
            s += Emit( Step( 10, 10, true ) ) + Emit( Step( 20, 10, true ) ) + Emit( Step( 20, 10, false ) );
            // A press and release gives ClicUp then nothing. A 10-pixel move straight after a
            // press already starts a drag, and releasing right after DragStart emits nothing.
            Assert.Equal( "ClicUp-ClicUpDragStart-", s );
        }
        finally
        {
            // zoomFactor is shared static state.
            GUIUtility.zoomFactor = 1;
        }
    }

    [Fact]
    public void MouseController_TouchesFollowTheMasterFinger()
    {
        TestScene.ResetEngine();
        MouseFinger.m_IsMultiTouch = true;
        try
        {
            MouseController m = Step( TouchPhase.Began, 100, 100 );
            Assert.Equal( "ClicUp", Emit( m ) );
            // A began touch makes its finger the master.
            Assert.Equal( 3, MouseFingerAdv.m_MasterFinger );
            Assert.Equal( new Vector2( 100, 100 ), m.m_CurrentEvt.m_MousePos );
            string s = Emit( Step( TouchPhase.Stationary, 100, 100 ) ) + Emit( Step( TouchPhase.Moved, 150, 120 ) );
            s += Emit( Step( TouchPhase.Moved, 200, 140 ) ) + Emit( Step( TouchPhase.Ended, 200, 140 ) );
            // A still touch gives LongClic, and moves then Ended give the same drag events as the
            // mouse.
            Assert.Equal( "LongClicDragStartDragMoveDragEnd", s );
            Assert.Equal( new Vector2( 150, 120 ), m.m_CurrentEvt.m_MouseStartPos );
            // Ended releases the master finger.
            Assert.Equal( -1, MouseFingerAdv.m_MasterFinger );
            // A tap emits ClicUp then nothing, and leaves no master behind.
            Assert.Equal( "ClicUp-", Emit( Step( TouchPhase.Began, 5, 5 ) ) + Emit( Step( TouchPhase.Ended, 5, 5 ) ) );
            Assert.Equal( -1, MouseFingerAdv.m_MasterFinger );
        }
        finally
        {
            MouseFinger.m_IsMultiTouch = false;
            MouseFingerAdv.m_MasterFinger = -1;
        }
    }

    [Fact]
    public void MouseFingers_TestRectsWithFlippedY()
    {
        TestScene.ResetEngine();
        Rect r = new Rect( 0, 0, 100, 100 );
        Step( 50, 50, true );
        // (50,50) lies inside r; with the mouse, no master finger is set.
        Assert.True( MouseFinger.TestButtonDown( r ) && MouseFinger.TestRect( r ) && MouseFingerAdv.InputButtonDown( r ) );
        Assert.Equal( -1, MouseFingerAdv.m_MasterFinger );
        Step( 50, 50, true );
        // On the second held frame the button counts as held but not newly down.
        Assert.True( MouseFinger.TestButton( r ) && MouseFingerAdv.InputButton( r ) && !MouseFinger.TestButtonDown( r ) );
        Step( 50, 300, false );
        // The release at (50,300) is outside r, so the rect tests fail while the plain up test
        // passes.
        Assert.False( MouseFinger.TestButtonUp( r, false ) || MouseFingerAdv.InputButtonUp( r ) );
        Assert.True( MouseFingerAdv.InputButtonUp() );
        MouseFinger.m_IsMultiTouch = true;
        try
        {
            // Finger 1 is outside r and finger 2 inside. Down and held pass, but TestRect fails.
            UnityEngine.Input.SetTouches( T( 1, TouchPhase.Began, 50, 300 ), T( 2, TouchPhase.Began, 50, 50 ) );
            Assert.True( MouseFinger.TestButtonDown( r ) && MouseFinger.TestButton( r ) && !MouseFinger.TestRect( r ) );
            Assert.False( MouseFingerAdv.InputButton( r ) );
            // InputButton fails yet InputButtonDown passes, and that down makes finger 2 the
            // master.
            Assert.True( MouseFingerAdv.InputButtonDown( r ) );
            Assert.Equal( 2, MouseFingerAdv.m_MasterFinger );
            UnityEngine.Input.SetTouches( T( 2, TouchPhase.Canceled, 50, 50 ) );
            // A cancelled touch does not count as held.
            Assert.False( MouseFinger.TestButton( r ) || MouseFingerAdv.InputButton( r ) );
            UnityEngine.Input.SetTouches( T( 2, TouchPhase.Moved, 50, 50 ) );
            // Moved counts as held and not released.
            Assert.True( MouseFingerAdv.InputButton( r ) && !MouseFingerAdv.InputButtonUp() );
            UnityEngine.Input.SetTouches( T( 2, TouchPhase.Ended, 50, 50 ) );
            Assert.True( MouseFinger.TestButtonUp( r, false ) && MouseFingerAdv.InputButtonUp( r ) );
            UnityEngine.Input.SetTouches();
            // With no touches left, a plain up check passes.
            Assert.True( MouseFingerAdv.InputButtonUp() );

            // Forced rects: widened by 20 then scaled to the screen (x2 here).
            Screen.SetResolution( 2048, 1536, false );
            MouseFingerAdv.m_EventRectForced = true;
            MouseFingerAdv.SetLEventRect( new List<Rect> { new Rect( 500, 500, 10, 10 ) } );
            MouseFingerAdv.SetLEventRect( new List<Rect> { r } );
            Assert.Equal( new Rect( -40, -40, 280, 280 ), MouseFingerAdv.m_LEventRect.Single() );
            UnityEngine.Input.SetTouches( T( 4, TouchPhase.Began, 250, 250 ), T( 5, TouchPhase.Began, 230, 230 ) );
            // Finger 4 at 250 lies outside the forced rect, and its presence blocks the down even
            // though finger 5 is inside.
            Assert.False( MouseFingerAdv.InputButtonDown() );
            UnityEngine.Input.SetTouches( T( 5, TouchPhase.Began, 230, 230 ) );
            Assert.True( MouseFingerAdv.InputButtonDown() );
            // With only finger 5 down inside the rect, it becomes the master.
            Assert.Equal( 5, MouseFingerAdv.m_MasterFinger );
        }
        finally
        {
            MouseFinger.m_IsMultiTouch = false;
            MouseFingerAdv.m_MasterFinger = -1;
            MouseFingerAdv.m_EventRectForced = false;
            MouseFingerAdv.m_LEventRect.Clear();
        }
    }

    [Fact]
    public void MouseMultiTouch_GivesEachFingerItsEvents()
    {
        TestScene.ResetEngine();
        MouseMultiTouch mt = new MouseMultiTouch();
        Touch[][] frames =
        {
            new[] { T( 0, TouchPhase.Began, 100, 100 ) },
            new[] { T( 0, TouchPhase.Stationary, 100, 100 ), T( 1, TouchPhase.Began, 300, 300 ) },
            new[] { T( 0, TouchPhase.Stationary, 100, 100 ), T( 1, TouchPhase.Moved, 310, 300 ) },
            new[] { T( 0, TouchPhase.Moved, 150, 120 ), T( 1, TouchPhase.Ended, 310, 300 ) },
            new[] { T( 0, TouchPhase.Moved, 200, 140 ) },
            new[] { T( 0, TouchPhase.Ended, 200, 140 ) },
            new Touch[0],
        };
        // Each frame appends every tracked touch as its ID followed by its event, or "-" for none,
        // then "|".
        string s = "";
        foreach( Touch[] f in frames )
        {
            UnityEngine.Input.SetTouches( f );
            mt.Update();
            s += string.Join( ",", mt.m_LTouch.Select( t => t.m_ID + ( t.m_DoEmit ? t.m_CurrentEvt.m_Type.ToString() : "-" ) ) ) + "|";
            if( f.Length > 0 && f[0].phase == TouchPhase.Moved )
            {
                MouseController.Evt e = mt.m_LTouch[0].m_CurrentEvt;
                // On frames where finger 0 moves, the start is its drag start, and the real
                // position equals the screen position.
                Assert.Equal( new Vector2( 150, 120 ), e.m_MouseStartPos );
                Assert.Equal( e.m_MousePos, e.m_RealPos );
            }
        }
        // Finger 1 starts a drag after a 10-pixel move and is dropped on Ended with no DragEnd. An
        // empty frame leaves no touches.
        Assert.Equal( "0ClicUp|0LongClic,1ClicUp|0-,1DragStart|0DragStart|0DragMove|0DragEnd||", s );
        Assert.Equal( 0, mt.m_NbrTouch );
    }
}
