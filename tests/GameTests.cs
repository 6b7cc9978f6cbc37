using UnityEngine;
using Xunit;

// The engine's state is static, so the tests stay in this one class and run one at a time.
public class GameTests
{
    [Fact]
    public void WorldStartsAndMovesOn()
    {
        var game = Program.Load();
        for (int i = 0; i < 100; i++) Program.Frame();
        Assert.True(game.World.gameObject.activeSelf);
        Assert.Equal(-20, game.World.transform.position.z, 1);
    }
}
