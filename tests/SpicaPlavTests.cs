using UnityEngine;
using Xunit;

public class SpicaPlavTests : Reset
{
    static GameController Level()
    {
        Scenes.Start("001", "Level1");
        return GameObject.Find("Player").GetComponent<GameController>();
    }

    static GameObject LoseOnTopSpike()
    {
        var player = Level().gameObject;
        Engine.Run(0.1f);
        player.transform.position = new Vector3(2, 2.5f, 0);
        Engine.Run(0.5f);
        return player;
    }

    [Fact]
    public void TouchingASpikeShowsTheGameOverSceneAndHidesThePlayer()
    {
        var player = LoseOnTopSpike();

        Assert.True(player.GetComponent<GameController>().gameOver);
        Assert.False(player.activeSelf);
        Assert.Equal("GameOverSpiceGor", GameObject.Find("GameOverTop").animation.lastPlayed);
        Assert.Equal("GameOverSpiceDol", GameObject.Find("GameOverBot").animation.lastPlayed);
    }
}
