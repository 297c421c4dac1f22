// The host's part that Unity's scene files would play: builds each scene of both games in code,
// with the objects, tags, boxes and fields the scripts use. Empty objects stand for art and sound.
using UnityEngine;

/// <summary>
/// Builds every scene of both games in code by handing Engine one builder per game, which
/// Engine.Load calls with the scene name after clearing the previous scene. Start chooses the
/// builder from the part: "002" selects Parachutecity, and any other part selects SpicaPlav, each
/// with its own default first scene. Make, Box and Text are the shared factories: every object gets
/// a Renderer and an Animation, Box adds a sized Collider2D for overlaps and taps, and Text adds a
/// TextMesh. Objects passed through Engine.Prefab leave the scene and serve only as originals for
/// copies.
/// </summary>
public static class Scenes
{
    public static void Start(string part, string scene = null)
    {
        // The builder has to be set before Load, which calls it; for example Start("002") builds
        // Parachutecity's "Level1", and Start("001") builds SpicaPlav's "StartUp".
        Engine.builder = part == "002" ? Parachutecity : SpicaPlav;
        Engine.Load(scene ?? (part == "002" ? "Level1" : "StartUp"));
    }

    static void SpicaPlav(string scene)
    {
        // A name matching none of the three blocks builds nothing, so that scene loads empty.
        if (scene == "StartUp")
        {
            var spica = Make("Spica", 0, -1);
            spica.renderer.enabled = false;
            Make("Tap", -1.2f, 0).AddComponent<StartupTap>().spica = spica;
            Make("Tilt", 1.1f, 0).AddComponent<StartUpTilt>().spica = spica;
            Make("Continue", 0, -2.5f).AddComponent<StartUpContinue>().spica = spica;
        }

        if (scene == "MainMenu")
        {
            var menu = Make("Menu", 0, 0);
            menu.AddComponent<AudioSource>();
            var music = menu.AddComponent<MainMenuMusic>();
            music.musicOn = Make("MusicOn", -1, -3);
            music.sfxOn = Make("SfxOn", 1, -3);
            // Tagged MainCamera so Camera.main looks here, but this scene adds no Camera
            // component, so Camera.main yields null.
            music.mainCamera = Make("Main Camera", 0, 0, "MainCamera");
            music.mainCamera.AddComponent<AudioSource>();
            var howTo = Make("HowToPlay", 0, 0).AddComponent<HowToPlay>();
            howTo.moveables = Make("Moveables", 0, 0);
            // Both hints are children of moveables, so moving moveables moves them by the same
            // offset.
            howTo.tiltControl = Make("TiltHint", 0, 1, parent: howTo.moveables);
            howTo.tapControl = Make("TapHint", 0, 1, parent: howTo.moveables);
        }

        if (scene == "Level1")
        {
            Box("Up", 0, 4, 6, 0.5f, "Up");
            Box("Down", 0, -4, 6, 0.5f, "Down");
            var player = Box("Player", 0, 0, 0.5f, 0.5f);
            var game = player.AddComponent<GameController>();
            game.hitrost = 10;
            game.scoreText = Text("Score", 0, 4.5f);
            game.startSpicaTop = Make("SpikesTop", 2, 3.3f);
            // The spike box sits at its parent's position and is its child, so moving the parent
            // carries the box with it.
            game.startSpicaTopChild = Box("SpicaTop", 2, 3.3f, 1, 0.4f, "Spica", game.startSpicaTop);
            game.startSpicaBot = Make("SpikesBot", -2, -3.3f);
            game.startSpicaBotChild = Box("SpicaBot", -2, -3.3f, 1, 0.4f, "Spica", game.startSpicaBot);
            Box("Energy", -1, 1.5f, 0.5f, 0.5f, "Energy").AddComponent<EnergyEnergyScript>();
            // The game-over group and its four children are built live and then deactivated at the
            // end, so their behaviours neither start nor update until the group is activated.
            var over = game.gameOverScene = Make("GameOver", 0, 0);
            var top = Make("GameOverTop", 0, 3, parent: over).AddComponent<GameOverTopSpikes>();
            top.player = player;
            top.score = game.scoreText;
            var bot = Make("GameOverBot", 0, -3, parent: over).AddComponent<GameOverBotSpike>();
            var restart = Make("Restart", 0, 0.5f, parent: over).AddComponent<GameOverRestart>();
            var mainMenu = Make("MainMenu", 0, -0.5f, parent: over).AddComponent<GameOverMainMenu>();
            restart.topSpice = mainMenu.topSpice = top.gameObject;
            restart.botSpice = mainMenu.botSpice = bot.gameObject;
            over.SetActive(false);
        }
    }

    // Its main menu is not among this part's files: "MainMenu" loads an empty scene.
    static void Parachutecity(string scene)
    {
        if (scene != "Level1")
        {
            return;
        }

        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        Box("Up", 0, 4, 6, 0.5f, "Up");
        Box("Down", 0, -4, 6, 0.5f, "Down");
        // Left spans x from -3 to 0 and Right from 0 to 3, and together they are eight units tall
        // around the middle.
        Box("Left", -1.5f, 0, 3, 8, "Left");
        Box("Right", 1.5f, 0, 3, 8, "Right");
        Box("Restart", -1.2f, -4.6f, 2, 0.6f, "Restart");
        Box("Menu", 1.2f, -4.6f, 2, 0.6f, "Menu");
        Box("Finish", -6.1f, 4.6f, 0.2f, 0.2f, "Finish");
        var music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>().playOnAwake = true;
        // Built with playOnAwake and then deactivated, so the music starts only when something
        // calls SetActive(true) on it.
        music.SetActive(false);
        var bar = Box("EnergyBar", 0, 4.6f, 4, 0.2f);
        bar.AddComponent<AudioSource>();
        var game = Make("GameController", 0, 0).AddComponent<GameControllerC>();
        game.tiltSpeed = 10;
        game.music = music;
        game.energyScript = bar.AddComponent<Energy>();
        var gameOver = bar.AddComponent<GameOver>();
        gameOver.gameController = game;
        gameOver.mainMenuMusic = music;
        // Prefab removes the box from the scene, so it never overlaps or updates; the
        // EnergyAnimation added afterwards still lands on the original, and so on every copy.
        game.energy = Engine.Prefab(Box("Energy", 0, 0, 0.5f, 0.5f, "Energy"));
        game.energy.AddComponent<EnergyAnimation>();
        game.prefab1 = Spikes("Up", 1);
        game.prefab2 = Spikes("Up", 2);
        game.prefab3 = Spikes("Up", 3);
        game.prefab4 = Spikes("Up", 4);
        game.prefab5 = Spikes("Up", 5);
        game.prefab11 = Spikes("Down", 1);
        game.prefab22 = Spikes("Down", 2);
        game.prefab33 = Spikes("Down", 3);
        game.prefab44 = Spikes("Down", 4);
        game.prefab55 = Spikes("Down", 5);
        game.black = Make("Black", 0, 0).AddComponent<GUITexture>();
        game.black.color = Color.black;
        game.startScene = Make("StartScene", 0, 0);
        game.gameOverScene = Make("GameOverScene", 0, 0);
        game.gameOverScene.SetActive(false);
        game.banner = Make("Banner", 0, -4.9f);
        game.scoreText = Text("Score", 0, 4.2f);
        game.bestText = Text("Best", 0, -4.2f);
        game.player = Box("Player", 0, 0, 0.5f, 0.5f);
        game.player.AddComponent<AudioSource>();
        var forPlayer = game.player.AddComponent<ForPlayer>();
        forPlayer.gameController = game;
        forPlayer.energyScript = game.energyScript;
        forPlayer.mainMenuMusic = music;
        forPlayer.piano = new AudioClip { name = "piano" };
        forPlayer.lose = new AudioClip { name = "lose" };
    }

    // One spike prefab of a level, tagged SpikesUp or SpikesDown, with a Spica inside.
    static GameObject[] Spikes(string side, int level)
    {
        // For example Spikes("Down", 5) gives an object named "Down5" tagged SpikesDown whose
        // Spica sits at (1.2, -3.3); level 1 puts it at x -1.2, and level 3 at the middle.
        var spikes = Make(side + level, 0, 0, "Spikes" + side);
        Box("Spica", (level - 3) * 0.6f, side == "Up" ? 3.3f : -3.3f, 1, 0.4f, "Spica", spikes);
        return new[] { Engine.Prefab(spikes) };
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.transform.parent = parent?.transform;
        // Every object carries a Renderer and an Animation, so scripts reading renderer or
        // animation on any built object get a component rather than null.
        o.AddComponent<Renderer>();
        o.AddComponent<Animation>();
        return o;
    }

    static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged", GameObject parent = null)
    {
        var o = Make(name, x, y, tag, parent);
        o.AddComponent<Collider2D>().size = new Vector2(width, height);
        return o;
    }

    static GameObject Text(string name, float x, float y)
    {
        var o = Make(name, x, y);
        o.AddComponent<TextMesh>();
        return o;
    }
}
