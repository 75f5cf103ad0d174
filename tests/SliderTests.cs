/*
 * Drives SliderRectController one mouse frame at a time through MouseTests.Step and checks the
 * slide x. It checks that a vertical drag and a drag starting away from the slider move nothing,
 * that a left fling follows the drag and then coasts more slowly each frame to -100, and that a
 * click stops a right fling before it coasts further.
 */
using UnityEngine;
using TalreLin.Geometry.Display;
using TalreLin.Geometry.Input;
using Xunit;

public class SliderTests
{
    [Fact]
    public void SliderRect_SlidesOnHorizontalDragsFlingsAndStops()
    {
        TestScene.ResetEngine();
        new GameObject( "Screen" ).AddComponent<ScreenManager>();
        SliderRectController s = new SliderRectController( MouseController.Instance );
        s.Init( new Rect( 512, 384, 400, 200 ), 5, new Vector2( 100, 100 ), new Vector2( 20, 0 ) );
        float X() => s.GetSlidePos().x;
        // One frame: sets the mouse (y defaults to 384, held by default), then updates the slider.
        void M( float _x, float _y = 384, bool _held = true )
        {
            MouseTests.Step( _x, _y, _held );
            s.Update();
        }
        // Presses at _x0, makes _n + 1 moves starting 10 px over in steps of _dx, then releases.
        void Drag( float _x0, float _dx, int _n )
        {
            M( _x0 );
            for( int i = 0; i <= _n; i++ ) M( _x0 + 10 + i * _dx );
            M( _x0 + 10 + _n * _dx, 384, false );
        }
        Assert.Equal( 450, X() );
        // Vertical drag inside, horizontal drag starting outside: no slide.
        M( 500, 300 ); M( 500, 310 ); M( 520, 400 ); M( 520, 400, false );
        Drag( 100, -40, 2 );
        Assert.Equal( 450, X() );

        // Fling left: slides with the drag, then coasts at the capped speed, slowing, to -100.
        M( 700 ); M( 690 ); M( 650 );
        // The mouse moved 50 px but the slide moved 40, from 450 to 410: the first 10 px step does
        // not move it.
        Assert.Equal( 410, X() );
        // Four more 40 px steps bring the slide from 410 to 210.
        for( int x = 610; x >= 450; x -= 40 ) M( x );
        Assert.Equal( 210, X() );
        M( 450, 384, false );
        float a = X(), b, c;
        // The first coasting frame moves 1024/60 px, which the test treats as the speed cap.
        Assert.Equal( 210 - 1024 / 60f, a, 2 );
        M( 450, 384, false ); b = X();
        M( 450, 384, false ); c = X();
        // Each coasting step is smaller than the one before and still positive.
        Assert.True( a - b > b - c && b - c > 0 );
        for( int i = 0; i < 60; i++ ) M( 450, 384, false );
        Assert.Equal( -100, X() );

        // Fling right, then a click stops the coasting before the 500 limit.
        Drag( 400, 40, 6 );
        M( 650, 384, false );
        M( 650 );
        a = X();
        for( int i = 0; i < 30; i++ ) M( 650, 384, false );
        // After the press the position stays fixed for 30 released frames, somewhere between 141
        // and 499.
        Assert.Equal( a, X() );
        Assert.InRange( a, 141, 499 );
    }
}
