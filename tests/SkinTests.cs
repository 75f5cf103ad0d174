/*
 * Exercises the skin layer from several sides: the console command that switches Day and Night,
 * the skin types SkinManager builds for each style, editor background tints, shape point lists,
 * coins on lines and circles, point-skin state timing and line atlas settings per element state.
 * Most tests start or reset the engine through TestScene and then check the draw trace as text.
 * The nested Pnt class exposes the state start time. Reflection reads the private angleSkin field
 * so the test can compare object identity across style changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Core.Elements.Shapes;
using TalreLin.Geometry.Core.Levels;
using TalreLin.Geometry.Menus;
using TalreLin.Geometry.Skins;
using TalreLin.Geometry.Skins.Mario;
using S = TalreLin.Geometry.Core.Elements.ElementBase.State;

public class SkinTests
{
    /// <summary>
    /// Subclass that exposes m_StateStartTime through Started, so a test can tell whether a call
    /// restarted the state clock.
    /// </summary>
    class Pnt : SkinPntBase
    {
        /// <summary>
        /// Built with a null element; the state test gives it an element later, just before the
        /// last RefreshState check.
        /// </summary>
        public Pnt() : base( null ) { }
        public float Started => m_StateStartTime;
    }

    [Fact]
    public void ConsoleSkin_TogglesNightAndDayWithGodRays()
    {
        TestScene.Start();
        // The scene starts in Night, so the first "skin" command shows Day and the second goes
        // back to Night. God rays must be active in Day only.
        foreach( (string style, string other) in new[] { ( "Day", "Night" ), ( "Night", "Day" ) } )
        {
            UnityEngine.Input.SetInputString( "skin\n" );
            string trace = TestScene.Draw();
            Assert.Contains( "Skin/" + style + "/BackGround", trace );
            Assert.DoesNotContain( "Skin/" + other + "/BackGround", trace );
            Assert.Equal( style == "Day", ScBase.m_ScBaseInst.m_GodRaysFx.activeSelf );
        }
        // An unknown console command must leave the Night background in place.
        UnityEngine.Input.SetInputString( "nope\n" );
        Assert.Contains( "Skin/Night/BackGround", TestScene.Draw() );
    }

    [Fact]
    public void SetStyle_BuildsEachStylesSkinsAndKeepsThemOnSameOrUnknownName()
    {
        TestScene.ResetEngine();
        SkinManager sm = new SkinManager();
        // Names the classes of the four factory results, in the order point, line, length, angle.
        string Types() => string.Join( " ", new SkinBase[] { sm.GetNewSkinPnt(), sm.GetNewSkinLine(), sm.GetNewSkinLength(), sm.GetNewSkinAngle() }.Select( s => s.GetType().Name ) );
        // Each row is a style followed by its expected point, line and length skin classes. Mario
        // and Porte share the Mario classes, and Mondrian uses the Picmin length skin.
        foreach( string row in new[] { "Default SkinPntBase SkinLineBase SkinLengthBase", "Mondrian SkinMondrianPnt SkinMondrianLine SkinPicminLength",
            "Picmin SkinPicminPnt SkinPicminLine SkinPicminLength", "Mario SkinMarioPnt SkinMarioLine SkinPicminLength",
            "Porte SkinMarioPnt SkinMarioLine SkinPicminLength", "Day SkinDayPnt SkinDayLine SkinDayLength", "Night SkinNightPnt SkinNightLine SkinNightLength" } )
        {
            string style = row.Split( ' ' )[0];
            sm.SetStyle( style );
            // The angle skin is expected to be SkinNightAngle for every style in the table.
            Assert.Equal( row + " SkinNightAngle", style + " " + Types() );
            // Default has no background texture, so the null-conditional gives null. Every other
            // style loads "Skin/<style>/BackGround".
            Assert.Equal( style == "Default" ? null : "Skin/" + style + "/BackGround", sm.GetSkinBackGround().GetTexBackGround()?.name );
        }
        FieldInfo angle = typeof( SkinManager ).GetField( "angleSkin", BindingFlags.NonPublic | BindingFlags.Instance );
        object back = sm.GetSkinBackGround(), a = angle.GetValue( sm );
        // The style is already Night after the loop, so setting Night again must keep the same
        // angle skin object.
        sm.SetStyle( "Night" );
        Assert.Same( a, angle.GetValue( sm ) );
        // An unknown name is still stored as the style and the background stays, but a new angle
        // skin object is built. The four skin types are still the Night ones.
        sm.SetStyle( "Bogus" );
        Assert.Equal( "Bogus", sm.GetStyle() );
        Assert.Same( back, sm.GetSkinBackGround() );
        Assert.NotSame( a, angle.GetValue( sm ) );
        Assert.Equal( "SkinNightPnt SkinNightLine SkinNightLength SkinNightAngle", Types() );
    }

    [Fact]
    public void EditorDisplayModes_TintBackgroundInEditorOnly()
    {
        TestScene.Start();
        // Keeps only the trace lines that draw with a color, that is, the tinted draws.
        string Tinted( SkinManager.EditorDisplayMode _mode )
        {
            SkinManager.Instance.SetEditorDisplayMode( _mode );
            return string.Join( "|", TestScene.Draw().Split( '\n' ).Where( l => l.Contains( " color " ) ) );
        }
        // Outside editor mode nothing is tinted, even in Rubber.
        Assert.Equal( "", Tinted( SkinManager.EditorDisplayMode.Rubber ) );
        LevelController.instance.mode = LevelController.Mode.Editor;
        // In the editor, Rubber tints the background red (1, 0.6, 0.6) and Draw tints it blue
        // (0.6, 0.6, 1). Normal gives no tint.
        Assert.Matches( @"^GUI.DrawTexture .* Skin/Night/BackGround color RGBA\(1.000, 0.600, 0.600, 1.000\)\s*$", Tinted( SkinManager.EditorDisplayMode.Rubber ) );
        Assert.Matches( @"^GUI.DrawTexture .* Skin/Night/BackGround color RGBA\(0.600, 0.600, 1.000, 1.000\)\s*$", Tinted( SkinManager.EditorDisplayMode.Draw ) );
        Assert.Equal( "", Tinted( SkinManager.EditorDisplayMode.Normal ) );
    }

    [Fact]
    public void GetLPntShape_OrdersFourPointsAndPushesWorldEndsOut()
    {
        // Wraps the given points in an ElementShapeBase and returns the skin's shape list.
        List<Vector2> Shape( params Vector2[] _p ) => new SkinEltBase( new ElementShapeBase { m_LPnt = _p.ToList() } ).GetLPntShape();
        Vector2 V( float _x, float _y ) => new Vector2( _x, _y );
        // Four points given in mixed order must come back as (0,0), (10,0), (0,10), (10,10).
        Assert.Equal( new[] { V( 0, 0 ), V( 10, 0 ), V( 0, 10 ), V( 10, 10 ) }, Shape( V( 10, 10 ), V( 0, 0 ), V( 10, 0 ), V( 0, 10 ) ) );
        // The ends at 4995 and -5008 are moved to 10000 and -10000 from the middle point (0,0),
        // and the point order is kept.
        Assert.Equal( new[] { V( 10000, 0 ), V( 0, 0 ), V( 0, -10000 ) }, Shape( V( 4995, 0 ), V( 0, 0 ), V( 0, -5008 ) ) );
        // For a cargo line the far end (4991,100) becomes (10100,100), which is 10000 past the
        // other end (100,100).
        Assert.Equal( new[] { V( 10100, 100 ), V( 100, 100 ) }, new SkinEltBase( new ElementCargoLine { m_P1 = V( 4991, 100 ), m_P2 = V( 100, 100 ) } ).GetLPntShape() );
        // 4989 is left alone while 4991 is pushed, so the cut-off lies between those two values. A
        // single point at 5000 is also left alone.
        Assert.Equal( new[] { V( 4989, 0 ), V( 0, 0 ) }, Shape( V( 4989, 0 ), V( 0, 0 ) ) );
        Assert.Equal( new[] { V( 5000, 0 ) }, Shape( V( 5000, 0 ) ) );
        // A skin with a null element gives an empty list rather than throwing.
        Assert.Empty( new SkinEltBase( null ).GetLPntShape() );
    }

    [Fact]
    public void Coins_OnTargetLinesAndCirclesDrawnByMario()
    {
        TestScene.ResetEngine();
        // Generates coins for the element and returns the x of each coin's centre.
        float[] Coins( ElementBase _e )
        {
            var s = new SkinLineBase( _e );
            s.GenerateLcoin();
            return s.m_LCoin.Select( c => c.m_Rct.OriginRect.center.x ).ToArray();
        }
        ElementCargoLine Line( float _len ) => new ElementCargoLine { m_P2 = new Vector2( _len, 0 ) };
        // For a 232-long cargo line the coins are 64 apart, starting 20 in: 20, 84, 148, 212.
        Assert.Equal( new[] { 20f, 84, 148, 212 }, Coins( Line( 232 ) ) );
        // Length 32 gives one centred coin at 16, and length 31 gives none.
        Assert.Equal( new[] { 16f }, Coins( Line( 32 ) ) );
        Assert.Empty( Coins( Line( 31 ) ) );
        // A plain ElementLineBase gets no coins, even at 232.
        Assert.Empty( Coins( new ElementLineBase { m_P2 = new Vector2( 232, 0 ) } ) );
        var circle = new ElementCircle { m_Radius = 50 };
        List<Vector2> pnt = circle.GetPntShape();
        // A circle of radius 50 places its coins on shape points 0, 10, 20, 30, 40 and 90.
        Assert.Equal( new[] { 0, 10, 20, 30, 40, 90 }.Select( i => pnt[i].x ), Coins( circle ) );

        ElementCargoLine target = Line( 232 );
        var mario = new SkinMarioLine( target );
        var still = new SkinMarioLine( Line( 232 ) );
        target.m_State = S.Target;
        var trace = new StringWriter();
        EngineLoop.Trace = trace;
        // Only the line in the Target state draws coins. Its four coin sprites are the only ones
        // in the trace, and the other skin never builds a coin list.
        mario.Draw();
        still.Draw();
        EngineLoop.Trace = null;
        Assert.Equal( 4, trace.ToString().Split( '\n' ).Count( l => l.Contains( "Skin/Mario/atlascoinspinJaune" ) ) );
        Assert.Null( still.m_LCoin );
        // Shortening the target line to 32 and drawing again keeps the existing four coins rather
        // than rebuilding them.
        target.m_P2 = new Vector2( 32, 0 );
        mario.Draw();
        Assert.Equal( 4, mario.m_LCoin.Count );
        // Each draw keeps the coin centred where it was made.
        Assert.Equal( new Vector2( 20, 0 ), mario.m_LCoin[0].m_Rct.OriginRect.center );
    }

    [Fact]
    public void PntSkin_RestartsStateTimeOnlyOnChange()
    {
        TestScene.ResetEngine();
        var p = new Pnt();
        // Runs a frame so Time.time moves on, applies the action, then reports whether the state
        // clock was restarted at the current time.
        bool Restarts( Action _a )
        {
            EngineLoop.RunFrame();
            _a();
            return p.Started == Time.time;
        }
        // On a fresh skin, SetState(Starter) does not restart the clock, while
        // SetSkinInfoFromState(Constructed) does. A later SetState(Constructed), the same state,
        // does not.
        Assert.False( Restarts( () => p.SetState( S.Starter ) ) );
        Assert.True( Restarts( () => p.SetSkinInfoFromState( S.Constructed ) ) );
        Assert.False( Restarts( () => p.SetState( S.Constructed ) ) );
        // Stoning restarts the clock only when the flag changes. Minimizing also restarts it.
        Assert.True( Restarts( () => p.SetIsStoned( true ) ) );
        Assert.False( Restarts( () => p.SetIsStoned( true ) ) );
        Assert.True( Restarts( () => p.SetMinimized( true ) ) );
        // SetVisualState(Normal) and RefreshState with no change leave the clock alone.
        Assert.False( Restarts( () => p.SetVisualState( SkinPntBase.VisualState.Normal ) ) );
        Assert.False( Restarts( p.RefreshState ) );
        // Giving the skin an element in the Target state makes RefreshState restart the clock.
        p.element = new ElementBase { m_State = S.Target };
        Assert.True( Restarts( p.RefreshState ) );
    }

    [Fact]
    public void LineAtlas_FollowsElementState()
    {
        TestScene.Start();
        List<TalreLin.Geometry.Skins.Fx.SkinMeshEltBaseBehaviour> m = CollisionTests.Meshes();
        // Mesh 0 is the length and mesh 1 is the angle of the started level.
        SkinLineBase length = m[0].m_SkinLB, angle = m[1].m_SkinLB;
        // The angle starts as Contextible, with 48 atlas lines at speed 25.
        Assert.Equal( ( 48, 25f ), ( angle.GetNbAtlasLine(), angle.GetAtlasSpeed() ) );
        foreach( (S s, int n, float v) in new[] { ( S.Target, 48, 25f ), ( S.Starter, 56, 30f ), ( S.TargetComplete, 56, 30f ), ( S.Constructed, 56, 30f ), ( S.Contextible, 48, 25f ) } )
        {
            angle.element.m_State = length.element.m_State = s;
            // ResetSkin is called after each state change so the skins pick up the new state.
            angle.element.ResetSkin();
            length.element.ResetSkin();
            // Starter, TargetComplete and Constructed give the angle 56 lines at speed 30, while
            // Target and Contextible give 48 at 25. The length stays at 1 and 1 in every state.
            Assert.Equal( ( n, v ), ( angle.GetNbAtlasLine(), angle.GetAtlasSpeed() ) );
            Assert.Equal( ( 1, 1f ), ( length.GetNbAtlasLine(), length.GetAtlasSpeed() ) );
        }
    }
}
