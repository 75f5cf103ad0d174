/*
 * Tests that ElementFactory rebuilds elements from saved JSON by the class named in m_Name. It
 * also checks the shape geometry helpers: point sorting, trapezoid parallels, right-angle
 * detection and the bounding face rect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Core.Elements.Shapes;
using Json = TalreLin.Geometry.Json.Json;

public class ElementDataTests
{
    static ElementBase Load( string _json )
    {
        // Parses the text with the project's Json and hands the resulting dictionary to the
        // factory.
        return ElementFactory.Instance.Deserialize( (Dictionary<string, object>)Json.Deserialize( _json ) );
    }

    static List<Vector2> Pnts( params float[] _xy )
    {
        var l = new List<Vector2>();
        for( int i = 0; i < _xy.Length; i += 2 ) l.Add( new Vector2( _xy[i], _xy[i + 1] ) );
        return l;
    }

    [Fact]
    public void Factory_CreatesElementByClassNameFromSavedData()
    {
        TestScene.ResetEngine();
        // Frames run first so that Time.time is above zero and the creation time can be told apart
        // from an unset value.
        TestScene.Frames( 3 );
        var z = Assert.IsType<ElementShapeQuadTrapeze>( Load( """
            { "m_Name": "ElementShapeQuadTrapeze", "m_ID": "Z9", "m_State": "Target",
              "m_LPnt": [ { "x": 0, "y": 0 }, { "x": 4, "y": 0 }, { "x": 3, "y": 2 }, { "x": 1, "y": 2 } ] }
            """ ) );
        Assert.True( Time.time > 0 );
        Assert.Equal( Time.time, z.m_TimeOfCreation );
        Assert.Equal( "Z9", z.m_ID );
        Assert.Equal( ElementBase.State.Target, z.m_State );
        Assert.Equal( Pnts( 0, 0, 4, 0, 3, 2, 1, 2 ), z.m_LPnt );
        // An unknown class name, or no m_Name at all, raises ArgumentException.
        Assert.Throws<ArgumentException>( () => Load( """{ "m_Name": "ElementNone", "m_ID": "X" }""" ) );
        Assert.Throws<ArgumentException>( () => Load( """{ "m_ID": "X" }""" ) );
    }

    [Fact]
    public void ShapeGeometry_SortParallelsRightAngleAndFace()
    {
        var l = Pnts( 11, 21, 9, 19, 9, 21, 11, 19 );
        // The square's corners are reordered to start at (9,19) and go round through (11,19),
        // (11,21) and (9,21).
        ElementFunction.TriLPnt( ref l );
        Assert.Equal( Pnts( 9, 19, 11, 19, 11, 21, 9, 21 ), l );

        Vector2 a = Vector2.zero, b = Vector2.zero;
        var z = new ElementShapeQuadTrapeze { m_LPnt = Pnts( 10, 20, 14, 20, 13, 22, 11, 22 ) };
        z.GetFirstParallel( ref a, ref b );
        // Here the first parallel is points 0 and 1, and the second is points 3 and 2, in that
        // order.
        Assert.Equal( Pnts( 10, 20, 14, 20 ), new List<Vector2> { a, b } );
        z.GetSecondParallel( ref a, ref b );
        Assert.Equal( Pnts( 11, 22, 13, 22 ), new List<Vector2> { a, b } );
        // The face is the bounding rect: x 10..14 and y 20..22.
        Assert.Equal( new Rect( 10, 20, 4, 2 ), z.GetRctFace() );
        z.m_LPnt = Pnts( 14, 20, 13, 22, 11, 22, 10, 20 );
        // With the list rotated, the first parallel is points 1 and 2, and the second is points 0
        // and 3.
        z.GetFirstParallel( ref a, ref b );
        Assert.Equal( Pnts( 13, 22, 11, 22 ), new List<Vector2> { a, b } );
        z.GetSecondParallel( ref a, ref b );
        Assert.Equal( Pnts( 14, 20, 10, 20 ), new List<Vector2> { a, b } );

        var t = new ElementShapeTriRect { m_LPnt = Pnts( 4, 3, -3, 4, 0, 0 ) };
        // The sides from (0,0) to (4,3) and to (-3,4) have a dot product of 0, so the right angle
        // is at (0,0).
        Assert.Equal( new Vector2( 0, 0 ), t.GetPntRect() );
        // Bounds x -3..4 and y 0..4 give the rect (-3,0,7,4).
        Assert.Equal( new Rect( -3, 0, 7, 4 ), t.GetRctFace() );
    }
}
