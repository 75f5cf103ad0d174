/*
 * Starts the scene for one frame and checks the draw order of its layers, then the level elements
 * loaded into the graph.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Menus;

public class StartTests
{
    [Fact]
    public void StartDrawsBackgroundCharactersForegroundThenHud()
    {
        TestScene.Start();
        string[] lines = TestScene.Draw().Split( '\n' );
        int back = System.Array.FindIndex( lines, l => l.Contains( "Skin/Night/BackGround" ) );
        int body = System.Array.FindIndex( lines, l => l.Contains( "Trapeze/Body" ) );
        int fore = System.Array.FindIndex( lines, l => l.Contains( "Skin/Night/ForeGround" ) );
        int hud = System.Array.FindIndex( lines, l => l.Contains( "Square/Body" ) );
        // The background must be drawn first, then the trapeze body, then the foreground, with the
        // square body drawn last.
        Assert.True( back >= 0 && back < body && body < fore && fore < hud );
    }

    [Fact]
    public void StartLoadsLevel1IntoTheGraph()
    {
        TestScene.Start();
        var elts = ScBase.m_ScBaseInst.m_Graph.GetFullElements( true );
        // Type names are shortened by removing "ElementShape" and "Element". Nine elements are
        // expected, each with its ID and state, in graph order.
        Assert.Equal( "TriBase:T1:Constructed TriRect:TR1:Constructed QuadBase:Q1:Constructed QuadParallelogram:P1:Constructed "
            + "QuadSquare:S1:Target QuadRect:R1:Constructed QuadTrapeze:Z1:Constructed Length:L1:Starter AngleRight:A1:Contextible",
            string.Join( " ", elts.Select( e => e.GetType().Name.Replace( "ElementShape", "" ).Replace( "Element", "" ) + ":" + e.m_ID + ":" + e.m_State ) ) );
        // Index 7 is the length L1 and index 8 is the right angle A1, following the order above.
        Assert.Equal( new List<Vector2> { new( 100, 550 ), new( 332, 550 ) }, elts[7].GetPntShape() );
        Assert.Equal( new List<Vector2> { new( 700, 600 ), new( 600, 600 ), new( 600, 500 ) }, elts[8].GetPntShape() );
    }
}
