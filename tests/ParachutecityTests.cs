/*
 * Drives part 002 through the engine and checks the state of its GameControllerC. Each test starts
 * a scene and runs frames with Engine.Run, setting Input fields and PlayerPrefs between runs.
 * Play, Press, StandAside and LoseOnFinish build the common setups. Input, PlayerPrefs and the
 * loaded scene are static and shared by every test, so the assembly attribute makes the tests run
 * one at a time.
 */
using System;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh instance, so the Reset constructor clears PlayerPrefs, tilt and Fire1
/// before every test.
/// </summary>
public class ParachutecityTests : Reset
{
    static GameControllerC Controller() => GameObject.Find("GameController").GetComponent<GameControllerC>();

    /// <summary>
    /// Runs 0.1 s so the scene has started, then holds Fire1 for exactly one 1/60 s frame to start
    /// the level. It releases Fire1 so later frames don't see it held.
    /// </summary>
    static GameControllerC Play()
    {
        Scenes.Start("002");
        Engine.Run(0.1f);
        Input.fire1 = true;
        Engine.Run(1 / 60f);
        Input.fire1 = false;
        return Controller();
    }

    static void Press(string zone)
    {
        // Aims the mouse at the zone's world position, converted to screen coordinates through the
        // main camera. Fire1 stays down until the caller releases it.
        Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find(zone).transform.position);
        Input.fire1 = true;
    }

    // The player keeps clear of every spike and pickup out at x -2.5, and still bounces.
    static void StandAside(GameControllerC game) => game.player.transform.position = new Vector3(-2.5f, 0, 0);

    /// <summary>
    /// The player is set aside, the energy bar is put at (-3.9, 4.6) and 1 s is run; the tests
    /// below rely on the game being over after this.
    /// </summary>
    static GameControllerC LoseOnFinish()
    {
        var game = Play();
        StandAside(game);
        game.energyScript.transform.position = new Vector3(-3.9f, 4.6f, 0);
        Engine.Run(1);
        return game;
    }

    [Fact]
    public void Fire1StartsTheLevelWithItsSettings()
    {
        // Prefs are set before Scenes.Start so the level reads them when it starts.
        PlayerPrefs.SetInt("Best", 4);
        PlayerPrefs.SetInt("music", 1);
        Scenes.Start("002");
        Engine.Run(0.5f);
        var game = Controller();
        Assert.Equal(0, game.speed);
        Assert.Equal("4", game.bestText.GetComponent<TextMesh>().text);
        // After 0.5 s the black overlay is partway through its fade, so its alpha is strictly
        // between 0 and 1.
        Assert.InRange(game.black.color.a, 0.01f, 0.99f);

        Input.fire1 = true;
        Engine.Run(1 / 60f);
        Input.fire1 = false;
        Assert.Equal(25, game.speed);
        Assert.True(game.music.activeSelf);
        Assert.Equal(0.2f, game.energyScript.speed);
        Assert.Equal("default", game.startScene.animation.lastPlayed);
        Assert.Equal("StartScore", game.scoreText.animation.lastPlayed);
        // Fire1 was pressed at about 0.52 s. No pickup exists 4.9 s later, but one does by 5.1 s,
        // so the first pickup spawns in that window.
        StandAside(game);
        Engine.Run(4.9f);
        Assert.Null(GameObject.FindGameObjectWithTag("Energy"));
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Energy"));
    }

    [Fact]
    public void TapMovesThePlayerOverTheLeftZoneAndTiltMovesItByTheDevice()
    {
        var player = Play().player.transform;
        Press("Left");
        Engine.Run(0.5f);
        Assert.InRange(player.position.x, -1.01f, -0.99f);

        // Input 1 selects tilt. The scene is restarted and Left is held again, yet the player ends
        // near x 2.5 from the tilt of 1 rather than at the tap position of -1.
        PlayerPrefs.SetInt("input", 1);
        player = Play().player.transform;
        Press("Left");
        Input.acceleration = new Vector3(1, 0, 0);
        Engine.Run(0.5f);
        Assert.InRange(player.position.x, 2.49f, 2.51f);
    }

    [Fact]
    public void BouncingScoresAndSpawnsSpikesOnTheOtherSide()
    {
        PlayerPrefs.SetInt("sfx", 1);
        var game = Play();
        // By 0.8 s the player has bounced: its speed has flipped from 25 to -25. With sfx on, the
        // bounce plays "piano" at pitch 1.5, and 1.7 s later the pitch is back to 1.
        Engine.Run(0.8f);
        Assert.Equal(-25, game.speed);
        Assert.Equal(14, game.score);
        Assert.Equal("1", game.scoreText.GetComponent<TextMesh>().text);
        var audio = game.player.audio;
        Assert.True(audio.isPlaying);
        Assert.Equal("piano", audio.clip.name);
        Assert.Equal(1.5f, audio.pitch);
        var spikes = GameObject.FindGameObjectWithTag("SpikesDown");
        Assert.Equal("Down1(Clone)", spikes.name);
        Assert.Equal("InDown", spikes.animation.lastPlayed);

        Engine.Run(1.7f);
        Assert.Equal("OutDown", spikes.animation.lastPlayed);
        Assert.Equal(1f, audio.pitch);
        Engine.Run(1);
        Assert.False(spikes.activeInHierarchy);
    }

    [Fact]
    public void LevelsRiseAtTheirScoresAndSpawnTheirOwnSpikes()
    {
        var game = Play();
        // Each pair checks the last score of one level and the first score of the next: level 2
        // starts at 77, level 3 at 182, level 4 at 322 and level 5 at 497. Assert.Single checks
        // that exactly one level flag is set.
        foreach (var (score, level) in new[] { (76, 1), (77, 2), (181, 2), (182, 3), (321, 3), (322, 4), (496, 4), (497, 5) })
        {
            game.score = score;
            Engine.Run(1 / 60f);
            var levels = new[] { game.level1, game.level2, game.level3, game.level4, game.level5 };
            Assert.Single(levels, true);
            Assert.Equal(level, Array.IndexOf(levels, true) + 1);
        }

        // Raising the top-touch flag directly at level 5 makes the level spawn its own Up5 spikes.
        game.zgornjiDotik = true;
        Engine.Run(1 / 60f);
        Assert.Equal("Up5(Clone)", GameObject.FindGameObjectWithTag("SpikesUp").name);
    }

    [Fact]
    public void EnergyDrainsAndATouchedPickupPushesItBackWhileAnUntouchedOneFades()
    {
        var game = Play();
        StandAside(game);
        var bar = game.energyScript.transform;
        // After 5.1 s of draining, the bar's x has fallen into the range -1.05 to -1.
        Engine.Run(5.1f);
        var drained = bar.position.x;
        Assert.InRange(drained, -1.05f, -1f);

        var touched = GameObject.FindGameObjectWithTag("Energy");
        // Putting the pickup on the player counts as a touch. Within 0.5 s it is gone and the bar
        // has moved 0.4 to 0.5 to the right; after another 0.5 s the bar drains again at speed
        // 0.2.
        touched.transform.position = game.player.transform.position;
        Engine.Run(0.5f);
        Assert.False(touched.activeInHierarchy);
        Assert.InRange(bar.position.x, drained + 0.4f, drained + 0.5f);
        Engine.Run(0.5f);
        Assert.True(game.energyScript.move);
        Assert.Equal(0.2f, game.energyScript.speed);

        // The next pickup exists after 4 s. Left alone, it plays EnergyOut within 2.5 s and is
        // deactivated 0.3 s later.
        Engine.Run(4);
        var untouched = GameObject.FindGameObjectWithTag("Energy");
        Engine.Run(2.5f);
        Assert.Equal("EnergyOut", untouched.animation.lastPlayed);
        Assert.True(untouched.activeInHierarchy);
        Engine.Run(0.3f);
        Assert.False(untouched.activeInHierarchy);
    }

    [Fact]
    public void TouchingASpicaEndsTheGameReportsTheScoreAndSavesABetterBest()
    {
        PlayerPrefs.SetInt("sfx", 1);
        // Standard error is captured because the score report is read from that output.
        var log = new StringWriter();
        Console.SetError(log);
        var game = Play();
        Engine.Run(0.8f);
        // After one bounce the score is 1. Moving the player onto Spica ends the game, and that 1
        // becomes the reported score and the new Best, up from 0.
        game.player.transform.position = GameObject.Find("Spica").transform.position;
        Engine.Run(0.1f);

        Assert.True(game.gameOverScene.activeSelf);
        Assert.True(game.banner.activeSelf);
        Assert.True(game.stop);
        Assert.Equal(0, game.speed);
        Assert.Contains("Social.ReportScore 1 ", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("Best"));
        Assert.Equal("lose", game.player.audio.clip.name);
        Assert.True(game.player.audio.isPlaying);
        Assert.Equal(0f, game.music.audio.volume);
    }

    [Fact]
    public void TheBarReachingFinishEndsTheGameStopsSpawningAndKeepsABetterBest()
    {
        // A saved Best of 5 is above the score this run reaches, so it must survive the game over.
        PlayerPrefs.SetInt("Best", 5);
        PlayerPrefs.SetInt("sfx", 1);
        var game = LoseOnFinish();

        Assert.True(game.gameOverScene.activeSelf);
        Assert.True(game.energyScript.audio.isPlaying);
        Assert.Equal(5, PlayerPrefs.GetInt("Best"));
        Engine.Run(6);
        Assert.Null(GameObject.FindGameObjectWithTag("Energy"));
    }

    [Fact]
    public void RestartAndMenuFadeOutAndLoadTheirSceneOnlyAfterGameOver()
    {
        // Before game over, holding Restart for 1.5 s reloads nothing: the same controller is
        // still found.
        var game = Play();
        Press("Restart");
        Engine.Run(1.5f);
        Input.fire1 = false;
        Assert.Same(game, Controller());

        game = LoseOnFinish();
        // After game over, Restart fades the overlay to at least half alpha by 1.1 s while the
        // scene is still the old one, and loads a new scene by 1.3 s.
        Press("Restart");
        Engine.Run(1.1f);
        Assert.InRange(game.black.color.a, 0.5f, 1f);
        Assert.Same(game, Controller());
        Engine.Run(0.2f);
        Input.fire1 = false;
        Assert.NotSame(game, Controller());

        LoseOnFinish();
        Press("Menu");
        Engine.Run(1.3f);
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void PlayGamesClientIsTheDummyInTheEditorAndAndroidsOnADevice()
    {
        // Flipping Application.isEditor switches the factory's choice between the dummy client and
        // the Android client.
        Application.isEditor = true;
        Assert.IsType<DummyClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient());
        Application.isEditor = false;
        Assert.IsType<AndroidClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient());
    }
}
