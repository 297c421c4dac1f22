/*
 * Tests part 001 through its StartUp, MainMenu and Level1 scenes, checking saved PlayerPrefs,
 * scene changes, animations and the GameController on the Player. Level opens Level1 directly.
 * LoseOnTopSpike builds on Level, and the game-over tests share it.
 */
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
        // The object is taken before running, because after the loss it is deactivated. After 0.1
        // s it is put at (2, 2.5), and 0.5 s is enough for it to hit the top spike.
        var player = Level().gameObject;
        Engine.Run(0.1f);
        player.transform.position = new Vector3(2, 2.5f, 0);
        Engine.Run(0.5f);
        return player;
    }

    [Fact]
    public void StartupChoiceSavesTheInputAndShowsTheSpicaBesideIt()
    {
        Scenes.Start("001");
        var spica = GameObject.Find("Spica");

        // Each choice saves its input code at once and moves Spica beside its button: Tilt saves 1
        // and puts Spica at x 1.1, Tap saves 0 and puts it at -1.2.
        Engine.Click(GameObject.Find("Tilt"));
        Assert.True(spica.renderer.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("input"));
        Assert.Equal(1.1f, spica.transform.position.x);

        Engine.Click(GameObject.Find("Tap"));
        Assert.Equal(0, PlayerPrefs.GetInt("input"));
        Assert.Equal(-1.2f, spica.transform.position.x);
    }

    [Fact]
    public void ContinueNeedsAChoiceAndTheNextStartSkipsToTheMainMenuOnce()
    {
        Scenes.Start("001");
        Engine.Run(0.1f);
        // Without a Tap or Tilt choice, Continue leaves the scene at StartUp.
        Engine.Click(GameObject.Find("Continue"));
        Engine.Run(0.1f);
        Assert.Equal("StartUp", Engine.scene);

        Engine.Click(GameObject.Find("Tap"));
        Engine.Click(GameObject.Find("Continue"));
        // Continue saves isStart 1. The next start uses it to go straight to MainMenu and resets
        // it to 0, so the start after that shows StartUp again.
        Assert.Equal(1, PlayerPrefs.GetInt("isStart"));
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", Engine.scene);

        Scenes.Start("001");
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", Engine.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("isStart"));
        Scenes.Start("001");
        Engine.Run(0.1f);
        Assert.Equal("StartUp", Engine.scene);
    }

    [Fact]
    public void MainMenuPlaysMusicAndMutesSoundByTheSettings()
    {
        PlayerPrefs.SetInt("music", 1);
        Scenes.Start("001", "MainMenu");
        Engine.Run(0.1f);
        var music = GameObject.Find("Menu").audio;
        var camera = GameObject.Find("Main Camera").audio;
        Assert.True(music.isPlaying);
        Assert.True(GameObject.Find("MusicOn").renderer.enabled);
        Assert.True(camera.mute);
        Assert.False(GameObject.Find("SfxOn").renderer.enabled);

        // The prefs change while the scene runs, and 0.1 s later music and mute follow them
        // without a reload.
        PlayerPrefs.SetInt("music", 0);
        PlayerPrefs.SetInt("sfx", 1);
        Engine.Run(0.1f);
        Assert.False(music.isPlaying);
        Assert.False(GameObject.Find("MusicOn").renderer.enabled);
        Assert.False(camera.mute);
        Assert.True(GameObject.Find("SfxOn").renderer.enabled);
    }

    [Fact]
    public void HowToPlayShowsTheHintOfTheChosenInputOnlyTheFirstTime()
    {
        // On the first visit Moveables sit at x -10 and howToFirst is saved as 1. Only the hint
        // for input 1 (tilt) is active; on the second visit Moveables are at 0 and neither hint is
        // active.
        PlayerPrefs.SetInt("input", 1);
        Scenes.Start("001", "MainMenu");
        Engine.Run(0.1f);
        Assert.Equal(-10f, GameObject.Find("Moveables").transform.position.x);
        Assert.Equal(1, PlayerPrefs.GetInt("howToFirst"));
        Assert.NotNull(GameObject.Find("TiltHint"));
        Assert.Null(GameObject.Find("TapHint"));

        Scenes.Start("001", "MainMenu");
        Engine.Run(0.1f);
        Assert.Equal(0f, GameObject.Find("Moveables").transform.position.x);
        Assert.Null(GameObject.Find("TiltHint"));
        Assert.Null(GameObject.Find("TapHint"));
    }

    [Fact]
    public void PlayerTiltsFliesAndScoresOnABoundWhileTheOtherSpikesMove()
    {
        var game = Level();
        // A tilt of 0.1 held for 0.1 s moves the player to x 0.12, compared to three decimals.
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Engine.Run(0.1f);
        Input.acceleration = Vector3.zero;
        Assert.Equal(0.12f, game.transform.position.x, 3);

        // Within 2 s the player bounces once: the score is 1 and hitrost is -10. Only the bottom
        // spikes have moved, with their child playing BotSpikeGor.
        Engine.Run(2);
        Assert.Equal(1, game.score);
        Assert.Equal("1", game.scoreText.GetComponent<TextMesh>().text);
        Assert.Equal(-10f, game.hitrost);
        Assert.NotEqual(-2f, game.startSpicaBot.transform.position.x);
        Assert.Equal("BotSpikeGor", game.startSpicaBotChild.animation.lastPlayed);
        Assert.Null(game.startSpicaTopChild.animation.lastPlayed);
    }

    [Fact]
    public void PastScoreTwoTheSpikesStillMoveAndPastTwelveAndEighteenTheSpeedChanges()
    {
        var game = Level();
        // hitrost and score are set directly so the score-past-2 spike logic runs at once.
        game.hitrost = 0;
        game.score = 3;
        Engine.Run(0.1f);
        Assert.Equal("TopSpikesGor", game.startSpicaTopChild.animation.lastPlayed);
        game.zgornjiDotik = true;
        Engine.Run(0.1f);
        Assert.NotEqual(-2f, game.startSpicaBot.transform.position.x);
        game.spodnjiDotik = true;
        Engine.Run(0.1f);
        Assert.Equal("TopSpikesDol", game.startSpicaTopChild.animation.lastPlayed);

        // Score 13 sets hitrost to -5, and score 19 sets it back to -10.
        game.score = 13;
        Engine.Run(0.1f);
        Assert.Equal(-5f, game.hitrost);
        game.score = 19;
        Engine.Run(0.1f);
        Assert.Equal(-10f, game.hitrost);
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

    [Fact]
    public void GameOverButtonsPlayTheirAnimationsAndLoadTheirScene()
    {
        var player = LoseOnTopSpike();
        // Restart plays the backward animations of both game-over spikes. The GameOver object is
        // still there after 1 s but gone by 1.2 s, when a new Player exists.
        Engine.Click(GameObject.Find("Restart"));
        Assert.Equal("GameOverSpiceGorNazaj", GameObject.Find("GameOverTop").animation.lastPlayed);
        Assert.Equal("GameOverSpiceDolNazaj", GameObject.Find("GameOverBot").animation.lastPlayed);
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("GameOver"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("GameOver"));
        Assert.NotSame(player, GameObject.Find("Player"));

        LoseOnTopSpike();
        Engine.Click(GameObject.Find("MainMenu"));
        Engine.Run(1.2f);
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void EnergyShrinksWhenTouchedAndGrowsBackAfterThreeSeconds()
    {
        // With hitrost 0, the player is moved onto Energy for one 0.1 s run and then back to the
        // origin so it touches only once. Its x scale drops to 0 and its y scale is still 0 at 2.9
        // s, but both are back to 1 by 3.5 s.
        var game = Level();
        game.hitrost = 0;
        var energy = GameObject.Find("Energy").transform;
        game.transform.position = energy.position;
        Engine.Run(0.1f);
        game.transform.position = Vector3.zero;
        Assert.Equal(0f, energy.localScale.x);
        Engine.Run(2.8f);
        Assert.Equal(0f, energy.localScale.y);
        Engine.Run(0.6f);
        Assert.Equal(1f, energy.localScale.x);
        Assert.Equal(1f, energy.localScale.y);
    }
}
