using UnityEngine;
using Xunit;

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
        Assert.True( back >= 0 && back < body && body < fore && fore < hud );
    }
}
