/*
 * Tests the collision colour map, which finds the element under a screen point. Each element has
 * its own ID colour. GetMouseCollisionColor reads the map at a point, and GetEltFromHashColor
 * turns that colour back into an element. Every helper goes through the shared
 * ScBase.m_ScBaseInst, so each test calls TestScene.Start first. The map can only be read once
 * frames have run and m_ComputeCollision has dropped back to zero. The tests also cover print
 * mode, the mesh pass that swaps materials and layers inside ComputeCollisionTexture, and how mesh
 * objects are killed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Core.Display;
using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Menus;
using TalreLin.Geometry.Skins;
using TalreLin.Geometry.Skins.Fx;
using GUIUtility = TalreLin.Geometry.Utilities.GUIUtility;

public class CollisionTests
{
    static ElementCollisionColorManager Ccm => ScBase.m_ScBaseInst.m_CollisionColorManager;
    static ElementBase Elt( string _id ) => ScBase.m_ScBaseInst.m_Graph.GetEltByID( _id );
    static List<ElementBase> All => ScBase.m_ScBaseInst.m_Graph.GetFullElements( true );
    /// <summary>
    /// Reads the map colour under a top-left screen point and resolves it against the full element
    /// list. It returns null where no element was drawn, or before the first frame has built the
    /// map.
    /// </summary>
    static ElementBase Pick( float _x, float _y ) => Ccm.GetEltFromHashColor( Ccm.GetMouseCollisionColor( new Vector2( _x, _y ) ), All );

    // The mesh objects of the length and the angle: the leaf of each branch under the shape root.
    public static List<SkinMeshEltBaseBehaviour> Meshes()
    {
        var l = new List<SkinMeshEltBaseBehaviour>();
        foreach( Transform t in ShapeManager.Instance.m_ObjRoot.transform )
        {
            // Only first children are followed, so a branch with several children gives just the
            // leaf at the end of its first chain.
            Transform leaf = t;
            while( leaf.childCount > 0 ) leaf = leaf.GetChild( 0 );
            // Leaves without the behaviour are skipped, so the list can be shorter than the root's
            // child count; the tests index it by position.
            if( leaf.GetComponent<SkinMeshEltBaseBehaviour>() is { } m ) l.Add( m );
        }
        return l;
    }

    // Faces drawn, in order, without the eyes.
    static string Faces() => string.Join( " ", TestScene.Draw().Split( '\n' )
        .Where( l => l.Contains( "inZeGame/" ) && !l.Contains( "/Eye" ) )
        .Select( l => l.Substring( l.IndexOf( "inZeGame/" ) + 9 ).Trim() ) );

    /// <summary>
    /// One press and one release at the same point.
    /// </summary>
    static void Click( float _x, float _y )
    {
        TestScene.Mouse( _x, _y, true );
        TestScene.Mouse( _x, _y, false );
    }

    [Fact]
    public void Click_RaisesAndWakesTheShapesCharacter()
    {
        TestScene.Start( 3 );
        string before = Faces();
        // Scene 3 starts with seven bodies drawn in this order, and no pupils.
        Assert.Equal( "TriangleBase/Body TriangleRectangle/Body Quadrilatere/Body Parallelogram/Body Rectangle/Body Trapeze/Body Square/Body", before );
        // A click on blank space leaves the draw order unchanged.
        Click( 900, 700 );
        Assert.Equal( before, Faces() );
        // After the triangle at (150,180) is clicked, TriangleBase moves from first to just before
        // Square, and its two pupils are now drawn.
        Click( 150, 180 );
        Assert.Equal( "TriangleRectangle/Body Quadrilatere/Body Parallelogram/Body Rectangle/Body Trapeze/Body "
            + "TriangleBase/Body TriangleBase/Pupil TriangleBase/Pupil Square/Body", Faces() );
    }

    [Fact]
    public void Map_BuiltAfterLoadFromDistinctIdColours()
    {
        TestScene.Start( 1 );
        List<Color> cols = All.Select( e => e.GetColorID() ).ToList();
        // ID colours must be distinct, opaque and not black; otherwise two elements, or an element
        // and the background, would read as the same colour.
        Assert.Equal( cols.Count, cols.Distinct().Count() );
        Assert.All( cols, c => Assert.True( c.a == 1 && c.r + c.g + c.b > 0 ) );
        // No frame has run yet, so the map is empty and nothing is found even on the triangle.
        Assert.Null( Pick( 150, 180 ) );
        EngineLoop.RunFrame();
        // One frame is enough to build the map and bring the rebuild counter back to zero.
        Assert.Equal( 0, Ccm.m_ComputeCollision );
        // Points near the top of their shapes: a map read without the y flip finds nothing there.
        foreach( (string id, float x, float y) in new[] { ( "T1", 150f, 180f ), ( "S1", 150f, 310f ), ( "Z1", 600f, 310f ) } )
        {
            Assert.Same( Elt( id ), Pick( x, y ) );
        }
        // (900,700) lies outside every shape.
        Assert.Null( Pick( 900, 700 ) );
    }

    [Fact]
    public void Map_RebuiltOnlyOnceZoomAndPanSettle()
    {
        TestScene.Start( 3 );
        ElementBase r1 = Elt( "R1" );
        Assert.Same( r1, Pick( 270, 310 ) );
        // A requested rebuild also waits one frame.
        Ccm.m_ComputeCollision++;
        EngineLoop.RunFrame();
        Assert.Equal( 1, Ccm.m_ComputeCollision );
        // Zoom steps through 1.125, 1.25, 1.375 and 1.5, one frame each. While it keeps changing,
        // the counter stays above zero and Pick finds nothing.
        for( int i = 1; i <= 4; i++ )
        {
            GUIUtility.zoomFactor = 1 + i * 0.125f;
            EngineLoop.RunFrame();
            Assert.True( Ccm.m_ComputeCollision > 0 );
            Assert.Null( Pick( 270, 310 ) );
        }
        // The first frame with no zoom change completes the rebuild, and R1 is found again.
        EngineLoop.RunFrame();
        Assert.Equal( 0, Ccm.m_ComputeCollision );
        Assert.Same( r1, Pick( 270, 310 ) );
        // A 40-unit pan empties the map for one frame in the same way, and the next still frame
        // rebuilds it.
        GUIUtility.zoomPosition += new Vector2( 40, 0 );
        EngineLoop.RunFrame();
        Assert.Null( Pick( 270, 310 ) );
        EngineLoop.RunFrame();
        Assert.Same( r1, Pick( 270, 310 ) );
    }

    [Fact]
    public void HashColour_CachedExactElseFirstWithinToleranceElseNull()
    {
        TestScene.Start( 1 );
        // twin carries T1's ID but is a separate object that the graph does not hold.
        ElementBase t1 = Elt( "T1" ), twin = new ElementBase { m_ID = "T1" };
        var twinFirst = new List<ElementBase> { twin, t1 };
        Color c = t1.GetColorID();
        // Moves red by 0.004 toward the middle of its range so the nudged colour stays within
        // 0..1.
        float d = c.r > 0.5f ? -0.004f : 0.004f;
        // The exact colour is cached by the start: the graph's element, not the list's.
        Assert.Same( t1, Ccm.GetEltFromHashColor( c, twinFirst ) );
        Color near = new Color( c.r + d, c.g, c.b );
        // A near colour misses the exact cache and returns the first list element within
        // tolerance; here that is twin, because it is listed first.
        Assert.Same( twin, Ccm.GetEltFromHashColor( near, twinFirst ) );
        // With an empty list the near colour still resolves to T1, so the lookup does not depend
        // only on the list passed in.
        Assert.Same( t1, Ccm.GetEltFromHashColor( near, new List<ElementBase>() ) );
        // A shift of 0.005 is out of tolerance and gives null, which places the tolerance in red
        // between 0.004 and 0.005.
        Assert.Null( Ccm.GetEltFromHashColor( new Color( c.r + d * 1.25f, c.g, c.b ), All ) );
    }

    [Fact]
    public void PrintCollisionMode_DrawsMapAndSkipsCharacters()
    {
        TestScene.Start( 3 );
        // The print flag is static, so the finally block resets it before other tests run.
        try
        {
            ElementCollisionColorManager.m_PrintCollisionMode = true;
            string[] lines = TestScene.Draw().Split( '\n' );
            // Three full-screen 1024x768 quads are drawn while print mode is on.
            Assert.Equal( 3, lines.Count( l => l.Contains( "width:1024.00, height:768.00" ) ) );
            // Of all the shape bodies, only Square's is drawn in this mode.
            Assert.Equal( 1, lines.Count( l => l.Contains( "/Body" ) ) );
            Assert.Contains( lines, l => l.Contains( "Square/Body" ) );
        }
        finally
        {
            ElementCollisionColorManager.m_PrintCollisionMode = false;
        }
    }

    [Fact]
    public void MeshPass_SwapsListedMaterialsClearsOtherLayersThenRestores()
    {
        TestScene.Start( 3 );
        Transform root = ShapeManager.Instance.m_ObjRoot.transform;
        List<SkinMeshEltBaseBehaviour> meshes = Meshes();
        Renderer[] rends = meshes.Select( m => m.GetComponent<Renderer>() ).ToArray();
        // Gives each renderer a fresh, named material so the test can later check it is back in
        // place.
        Material[] mats = rends.Select( r => r.material = new Material { name = r.name } ).ToArray();
        // Two extra objects on layer 10 under the shape root: one plain, and one with a mesh
        // behaviour holding a line skin.
        GameObject plain = new GameObject( "Plain" ) { layer = 10 }, line = new GameObject( "Line" ) { layer = 10 };
        line.AddComponent<SkinMeshEltBaseBehaviour>().m_SkinLB = new SkinLineBase( new ElementCargoLine() );
        plain.transform.parent = line.transform.parent = root;
        meshes[0].gameObject.layer = 10;
        Ccm.m_ComputeCollision++;
        // Two frames after the request let the map rebuild; materials and layers must be unchanged
        // afterwards.
        TestScene.Frames( 2 );
        Assert.Equal( mats, rends.Select( r => r.material ) );
        Assert.True( plain.layer == 10 && line.layer == 10 && meshes[0].gameObject.layer == 10 );
        // Lengths stay out of the map until SetDrawLength( true ).
        Assert.IsType<ElementLength>( meshes[0].m_SkinLB.element );
        Assert.Null( meshes[0].m_SkinLB.element.m_CollisionMaterial );
        foreach( bool drawLength in new[] { false, true } )
        {
            Ccm.SetDrawLength( drawLength );
            bool seen = false;
            // The hook fires while ComputeCollisionTexture renders, so it checks the state in the
            // middle of the pass.
            Camera.onPreRender = cam =>
            {
                for( int i = 0; i < rends.Length; i++ )
                {
                    ElementBase e = meshes[i].m_SkinLB.element;
                    // With lengths off, the length mesh keeps its own material and is moved to
                    // layer 0.
                    if( i == 0 && !drawLength )
                    {
                        Assert.Same( mats[i], rends[i].material );
                        Assert.Equal( 0, meshes[i].gameObject.layer );
                        continue;
                    }
                    // Every other mesh wears its element's collision material, tinted with the
                    // element's ID colour.
                    Assert.Same( e.m_CollisionMaterial, rends[i].material );
                    Assert.Equal( e.GetColorID(), e.m_CollisionMaterial.color );
                }
                // Both extra objects are moved to layer 0 for the pass.
                Assert.True( plain.layer == 0 && line.layer == 0 );
                seen = true;
            };
            try
            {
                Ccm.ComputeCollisionTexture();
            }
            finally
            {
                // onPreRender is static, so it is cleared even if an assertion throws.
                Camera.onPreRender = null;
            }
            // Proves the hook actually ran during the call.
            Assert.True( seen );
            // After the pass, every material and layer is back as before.
            Assert.Equal( mats, rends.Select( r => r.material ) );
            Assert.True( plain.layer == 10 && line.layer == 10 && meshes[0].gameObject.layer == 10 );
        }
    }

    [Fact]
    public void KillAndMeshLayer_ActOnTheMeshObjects()
    {
        TestScene.Start( 1 );
        GameObject root = ShapeManager.Instance.m_ObjRoot;
        List<SkinMeshEltBaseBehaviour> m = Meshes();
        // angleSkin is the object three levels above the angle mesh.
        GameObject len = m[0].gameObject, ang = m[1].gameObject, angleSkin = ang.transform.parent.parent.parent.gameObject;
        len.transform.position = new Vector3( 1, 2, 3 );
        // SetEltMeshLayer writes the layer into z and leaves x and y alone: (1,2,3) becomes
        // (1,2,7).
        m[0].m_SkinLB.SetEltMeshLayer( 7 );
        Assert.Equal( new Vector3( 1, 2, 7 ), len.transform.position );
        m[0].m_SkinLB.Kill();
        m[1].m_SkinLB.Kill();
        // Kill deactivates the mesh objects straight away, but nothing is destroyed until the
        // frame ends.
        Assert.False( len.activeSelf || ang.activeSelf );
        Assert.True( len && angleSkin );
        EngineLoop.RunFrame();
        // After the frame both are destroyed, the angle taking its whole skin object; the root
        // survives with no children.
        Assert.False( len || angleSkin );
        Assert.True( root && root.transform.childCount == 0 );
        // Killing a skin built with a null element must not throw.
        new SkinLineBase( null ).Kill();
    }
}
