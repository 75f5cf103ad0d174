/*
 * Tests the character layer of a scene that each test builds with TestScene.Start: it looks up
 * elements by ID in ScBase's graph, sends behaviour events, calls the ElementCharacterManager
 * singleton, and reads the frame that TestScene.Draw returns as text. The drawn items appear one
 * per line in draw order, so the assertions compare substring counts and line indices to check
 * which parts of each character are drawn and which are drawn before others. The manager's two
 * lists, the draw switches and Time are static and shared. The last test therefore restores the
 * switches it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Core.Elements;
using TalreLin.Geometry.Core.Elements.Characters;
using TalreLin.Geometry.Core.Elements.Characters.Behaviour;
using TalreLin.Geometry.Core.Elements.Shapes;
using TalreLin.Geometry.Menus;
using S = TalreLin.Geometry.Core.Elements.Characters.Behaviour.CharacterBehaviour.StateName;
using E = TalreLin.Geometry.Core.Elements.Characters.Behaviour.BehaviorEvent.Name;

public class CharacterTests
{
    static ElementCharacterManager Mgr => ElementCharacterManager.Instance;
    static ElementBase Elt( string _id ) => ScBase.m_ScBaseInst.m_Graph.GetEltByID( _id );
    static List<ElementShapeBase> Shapes() => ScBase.m_ScBaseInst.m_Graph.GetFullElements( true ).OfType<ElementShapeBase>().ToList();
    /// <summary>
    /// Count and Find match by substring, so a folder such as "Trapeze/" matches every part drawn
    /// from that folder.
    /// </summary>
    static string[] Lines() => TestScene.Draw().Split( '\n' );
    static int Count( string[] _l, string _s ) => _l.Count( l => l.Contains( _s ) );
    static int Find( string[] _l, string _s ) => Array.FindIndex( _l, l => l.Contains( _s ) );

    // The Firefly textures drawn just before the body of the given head folder.
    static string Behind( string[] _l, string _head, int _n )
    {
        int body = Find( _l, "inZeGame/" + _head + "/Body" );
        // Takes the _n lines just above the body line and keeps the word after "Firefly/" on each,
        // or an empty string where there is none. For Trapeze with _n 4, this gives "Queue Queue
        // TrapezeAccroche TrapezeAccroche".
        return string.Join( " ", _l.Skip( body - _n ).Take( _n ).Select( l => Regex.Match( l, @"Firefly/(\w+)" ).Groups[1].Value ) );
    }

    /// <summary>
    /// Expected firefly frame from the clock, in tenths of a second: Time.time 0.25 gives 2, which
    /// is even, so Luciole1; 0.31 gives 3, so Luciole2.
    /// </summary>
    static string Firefly() => ( (int)( Time.time * 10 ) % 2 == 0 ) ? "Luciole1" : "Luciole2";

    [Fact]
    public void Start_GivesEveryShapeItsCharacterAsleep_TargetsInHud()
    {
        TestScene.Start();
        List<ElementShapeBase> shapes = Shapes();
        // Seven shapes. S1's character is the only HUD one, and the non-HUD list holds every other
        // shape's character in graph order, with no null.
        Assert.Equal( 7, shapes.Count );
        Assert.Equal( new[] { Elt( "S1" ).GetCharacter() }, Mgr.GetLHUDCharacter() );
        Assert.Equal( shapes.Where( s => s.m_ID != "S1" ).Select( s => s.GetCharacter() ), Mgr.GetLNonHUDCharacter() );
        Assert.DoesNotContain( null, Mgr.GetLNonHUDCharacter() );

        string[] l = Lines();
        int fore = Find( l, "Skin/Night/ForeGround" );
        foreach( string head in new[] { "TriangleBase", "TriangleRectangle", "Quadrilatere", "Parallelogram", "Rectangle", "Trapeze", "Square" } )
        {
            string h = "inZeGame/" + head + "/";
            Assert.Equal( 1, Count( l, h + "Body" ) );
            // Only the Square body is drawn after the Night foreground; the other bodies come
            // before it.
            Assert.Equal( head == "Square", Find( l, h + "Body" ) > fore );
            Assert.Equal( 2, Count( l, h + "Eye" ) );
        }
        // At the start no character draws pupils.
        Assert.Equal( 0, Count( l, "/Pupil" ) );
        Assert.Equal( "Queue Queue TrapezeAccroche TrapezeAccroche", Behind( l, "Trapeze", 4 ) );
        // The triangle rectangle's body follows a Queue and the current firefly frame.
        Assert.Equal( "Queue " + Firefly(), Behind( l, "TriangleRectangle", 2 ) );
        string first = Firefly();
        while( Firefly() == first ) l = Lines();
        Assert.Equal( "Queue " + Firefly(), Behind( l, "TriangleRectangle", 2 ) );

        // Touching Z1 alone makes exactly two pupils appear, and both are under the Trapeze
        // folder.
        Elt( "Z1" ).GetCharacter().OnEvent( new BehaviorEvent( E.OnTouched ) );
        l = Lines();
        Assert.Equal( 2, Count( l, "/Pupil" ) );
        Assert.Equal( 2, Count( l, "Trapeze/Pupil" ) );
    }

    [Fact]
    public void Behaviour_EventsDriveTheStates()
    {
        TestScene.Start();
        // Only the listed pairs change state. Any other pair keeps the state it started in, which
        // GetValueOrDefault with s as the default encodes: Idle with OnTouched stays Idle, while
        // Sleeping with OnTouched gives Idle.
        var next = new Dictionary<(S, E), S>
        {
            [(S.Sleeping, E.OnTouched)] = S.Idle, [(S.Sleeping, E.OnInteract)] = S.Idle, [(S.Sleeping, E.OnGoIdle)] = S.Idle,
            [(S.Idle, E.OnFallAsleep)] = S.Sleeping, [(S.Idle, E.OnInteract)] = S.Interact,
            [(S.Idle, E.OnJumpToPos)] = S.JumpToPos, [(S.Idle, E.OnStartJumpWin)] = S.JumpWin,
            [(S.Interact, E.OnInteractDone)] = S.Idle, [(S.JumpToPos, E.OnJumpMoveDone)] = S.Idle, [(S.JumpWin, E.OnJumpMoveDone)] = S.Idle,
        };
        ElementCharacterBase c = Elt( "T1" ).GetCharacter();
        Assert.Equal( S.Sleeping, c.m_Behavior.GetCurrentStateName() );
        var want = new List<string>();
        var got = new List<string>();
        foreach( S s in Enum.GetValues<S>() )
        {
            foreach( E e in Enum.GetValues<E>() )
            {
                // Forcing the start state before each event makes every pair start from s,
                // whatever the previous event left behind.
                c.m_Behavior.GoToState( s );
                c.OnEvent( new BehaviorEvent( e ) );
                want.Add( $"{s}+{e}>{next.GetValueOrDefault( (s, e), s )}" );
                got.Add( $"{s}+{e}>{c.m_Behavior.GetCurrentStateName()}" );
            }
        }
        // Comparing the two string lists lists every mismatched pair in a failure, not just the
        // first one.
        Assert.Equal( want, got );

        ElementCharacterBase z = Elt( "Z1" ).GetCharacter();
        z.m_Behavior.GoToState( S.Idle );
        z.m_Behavior.GoToState( S.JumpWin );
        // For Z1, neither GoToState(JumpWin) nor OnStartJumpWin leaves Idle, unlike T1, where Idle
        // with OnStartJumpWin gives JumpWin.
        Assert.Equal( S.Idle, z.m_Behavior.GetCurrentStateName() );
        z.OnEvent( new BehaviorEvent( E.OnStartJumpWin ) );
        Assert.Equal( S.Idle, z.m_Behavior.GetCurrentStateName() );
    }

    [Fact]
    public void Manager_AddRemoveTopResetInit()
    {
        TestScene.Start();
        var z = (ElementShapeBase)Elt( "Z1" );
        ElementCharacterBase c = z.GetCharacter();
        // Adding a character already in the list is refused. Six is the seven shapes minus the HUD
        // one.
        Assert.False( Mgr.AddCharacter( c ) );
        Assert.Equal( 6, Mgr.GetLNonHUDCharacter().Count );
        // Removing a listed character succeeds, clears the shape's link to it and leaves five.
        Assert.True( Mgr.RemoveCharacter( c ) );
        Assert.Null( z.GetCharacter() );
        Assert.Equal( 5, Mgr.GetLNonHUDCharacter().Count );
        z.m_Character = c;
        // Restoring the link by hand does not put the character back in the list, so a second
        // remove fails and leaves the link in place.
        Assert.False( Mgr.RemoveCharacter( c ) );
        Assert.Same( c, z.GetCharacter() );

        // ShowCharacterOnTop refuses a character that is no longer listed, null and element L1,
        // and it changes no count.
        Assert.False( Mgr.ShowCharacterOnTop( c ) );
        Assert.False( Mgr.ShowCharacterOnTop( (ElementBase)null ) );
        Assert.False( Mgr.ShowCharacterOnTop( Elt( "L1" ) ) );
        Assert.Equal( 5, Mgr.GetLNonHUDCharacter().Count );
        // Moving T1's character to the end of the list draws its body after the rectangle's, but
        // still before the foreground. The removed trapeze is not drawn at all.
        Assert.True( Mgr.ShowCharacterOnTop( Elt( "T1" ) ) );
        Assert.Same( Elt( "T1" ).GetCharacter(), Mgr.GetLNonHUDCharacter().Last() );
        string[] l = Lines();
        Assert.True( Find( l, "TriangleBase/Body" ) > Find( l, "inZeGame/Rectangle/Body" ) );
        Assert.True( Find( l, "TriangleBase/Body" ) < Find( l, "ForeGround" ) );
        Assert.Equal( 0, Count( l, "Trapeze/" ) );

        Assert.True( Mgr.AddCharacter( c ) );
        // Reset empties both lists and clears every shape's character.
        Mgr.Reset();
        Assert.Empty( Mgr.GetLNonHUDCharacter() );
        Assert.Empty( Mgr.GetLHUDCharacter() );
        Assert.All( Shapes(), s => Assert.Null( s.GetCharacter() ) );
        z.m_Character = c;
        Mgr.AddCharacter( c );
        // Init after a hand-made add empties the non-HUD list again, but leaves Z1's link
        // untouched.
        Mgr.Init();
        Assert.Empty( Mgr.GetLNonHUDCharacter() );
        Assert.Same( c, z.GetCharacter() );
    }

    [Fact]
    public void Draw_SkippedInPrintCollisionModeOrWhenDisabled_HudStillDrawn()
    {
        TestScene.Start();
        try
        {
            // Each pass sets exactly one reason to skip. With true, print-collision mode is on and
            // drawing is enabled; with false, the mode is off and drawing is disabled.
            foreach( bool print in new[] { true, false } )
            {
                ElementCollisionColorManager.m_PrintCollisionMode = print;
                ElementCharacterManager.m_DrawEnabled = print;
                string[] l = Lines();
                // Either way only the HUD character remains: three lines under ShapesHead and the
                // square's body and two eyes.
                Assert.Equal( 3, Count( l, "ShapesHead/" ) );
                Assert.Equal( 3, Count( l, "inZeGame/Square/" ) );
            }
        }
        finally
        {
            // The switches are static and read by the other tests, so they are restored even when
            // an assertion fails.
            ElementCollisionColorManager.m_PrintCollisionMode = false;
            ElementCharacterManager.m_DrawEnabled = true;
        }
    }
}
