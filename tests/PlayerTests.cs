using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void RunMovesRightAndFlipsWeapon()
    {
        Play.Scene();
        var x = GameScene.Player.transform.position.x;
        Play.Keys(30, KeyCode.A);
        Assert.True(GameScene.Player.transform.position.x < x);
        Assert.Equal(-1, GameScene.Player.GetComponent<PlayerMovement>().weapon.transform.localScale.x);
    }
}
