// The scenes "MainMenu" and "GameScene", built in code as the editor would hold them: the objects
// and inspector values the scripts read. Sounds, sprites and clips are blank named placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Both builders must be registered before Engine.Load is asked for either name.
    /// </summary>
    public static void Register()
    {
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("GameScene", GameScene);
    }

    /// <summary>
    /// The tag and parent are set before the active flag; an object made inactive is still created
    /// and kept, but it is left out of Engine.Objects, so Show and Find skip it and its behaviours
    /// get no Start or Update.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();
    /// <summary>
    /// Clips and sprites carry only a name, which is what the sound lines and Show print.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Sprite Art(string name) => new Sprite { name = name };

    static AudioSource Audio(GameObject g, string clip)
    {
        var a = g.AddComponent<AudioSource>();
        a.clip = Clip(clip);
        return a;
    }

    /// <summary>
    /// The Image sits on the button's own object, so Show lists its override sprite beside the
    /// button.
    /// </summary>
    static Button SoundButton()
    {
        var b = Add<Button>("SoundButton");
        b.gameObject.AddComponent<Image>();
        return b;
    }

    static void MainMenu()
    {
        var ads = Add<AdsController>("AdsController");
        ads.bannerId = "banner-id";
        ads.interstitialID = "interstitial-id";
        var menu = Make("MainMenuManager");
        Audio(menu, "menuTheme");
        var m = menu.AddComponent<MainMenuManager>();
        m.highestscore = Add<Text>("HighestScore");
        m.sound = SoundButton();
        m.soundOn = Art("soundOn");
        m.soundOff = Art("soundOff");
        m.tutorial = Make("TutorialPanel");
        // The character panel starts inactive and is not listed by Show until something activates
        // it.
        m.selectChar = Make("SelectCharPanel", active: false);
    }

    /// <summary>A moving object, turned so that its mover heads for the player (world -z).</summary>
    static GameObject Mover<T>(string name, string tag, float yaw, float pitch = 0, float y = 0) where T : Component
    {
        var g = Make(name, null, tag);
        g.transform.position = new Vector3(0, y, 0);
        // With this Euler, local +z stays +z at yaw 0, becomes world -z at yaw 180 and world -x at
        // yaw -90, and pitch -90 turns it to +y.
        g.transform.rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0));
        // Each mover gets a box 1 wide, 1 high and 3 deep around its position; overlap tests
        // ignore rotation, so the box does not turn with the object.
        g.AddComponent<Collider>().size = new Vector3(1, 1, 3);
        g.AddComponent<T>();
        return g;
    }

    static GameObject Sounding<T>(GameObject g, string clip) where T : Component
    {
        g.AddComponent<T>();
        Audio(g, clip);
        return g;
    }

    static GameObject RingBulk()
    {
        // The parent carries only the tag and the RingBulk script; its three Ring children sit at
        // local z 0, 3 and 6, each with its own 1×2×2 box, sprite, ring sound and TakeRing.
        var bulk = Make("RingBulk", null, "takeGold");
        bulk.AddComponent<RingBulk>();
        for (int i = 0; i < 3; i++)
        {
            var ring = Make("Ring", bulk.transform);
            ring.transform.localPosition = new Vector3(0, 0, 3 * i);
            ring.AddComponent<Collider>().size = new Vector3(1, 2, 2);
            Sounding<SpriteRenderer>(ring, "ring").AddComponent<TakeRing>();
        }
        return bulk;
    }

    static void GameScene()
    {
        var flags = Add<Flags_Const>("Flags_Const");
        var cam2 = flags.cam2 = Make("Camera2", active: false);
        var obpt = Add<Obstacles_Points>("Obstacles_Points");
        obpt.collect_obstacle = new[]
        {
            Mover<bartranslate>("Bar", "bar1Up", 0),
            Mover<PenguinScript>("Penguin", "bar2Up", 180),
            Mover<SawScript>("Saw", "sawObstacle", -90, y: 0.5f),
            RingBulk(),
            Mover<ChoukScript>("Thorns", "chwika", 0),
            Mover<BarDownScript>("FlyBar", "bar3down", 0),
            Mover<TopSpeed>("TopSpeed", "topSpeed", 0, -90),
            Mover<bartranslate>("Eggman", "eggman", 0),
        };
        // The cage is a mover facing world -z, with a skinned mesh and a cage sound on the same
        // object, plus two more clips handed to its script.
        var cage = Sounding<SkinnedMeshRenderer>(Mover<TakeAmyScript>("Cage", "helpAmy", 180), "cage");
        cage.GetComponent<TakeAmyScript>().breakcage = Clip("breakCage");
        cage.GetComponent<TakeAmyScript>().helpSound = Clip("help");
        obpt.specialObjects = new[] { cage, Sounding<MeshRenderer>(Mover<SuperRing>("SuperRing", "takeSuper", 0, y: 0.5f), "superRing") };

        var score = Add<Text>("Score");
        var gameOver = Make("GameOverPanel");
        var gameOverScore = Add<Text>("GameOverScore", gameOver.transform);
        var gameOverHighScore = Add<Text>("GameOverHighScore", gameOver.transform);
        // Three players are built alike and all start active, sharing the same obstacle list,
        // second camera and score texts; a search for the Player tag finds Sonic, because it was
        // made first.
        foreach (var name in new[] { "Sonic", "Shadow", "Amy" })
        {
            var p = Make(name, null, "Player");
            var c = p.AddComponent<CharacterController>();
            // The stub sizes this box as 2r by max(height, 2r) by 2r, here 0.0066 × 0.012 ×
            // 0.0066, and the centre 0.006 up puts its bottom on the floor at y 0.
            c.radius = 0.0033f;
            c.height = 0.012f;
            c.center = new Vector3(0, 0.006f, 0);
            p.AddComponent<AudioSource>();
            p.AddComponent<Animator>();
            Make(name + "Model", p.transform);
            Make(name + "Trail", p.transform);
            Make(name + "Effect", p.transform);
            var pm = p.AddComponent<PlayerModel>();
            pm.obpt = obpt;
            pm.cam2 = cam2;
            pm.scoreShow = score;
            pm.gameOverScore = gameOverScore;
            pm.gameOverHighScore = gameOverHighScore;
            pm.flySound = Clip("fly");
            pm.dieSound = Clip("die");
            pm.amySound = Clip("rescue");
            pm.maxSpeed = Clip("topSpeed");
            pm.speed = 3;
        }

        var cam = Make("Main Camera");
        cam.transform.position = new Vector3(0, 2.5f, -4);
        Audio(cam, "gameTheme");
        var cm = cam.AddComponent<CameraMotor>();
        cm.pausePanel = Make("PausePanel");
        cm.pauseButton = Add<Button>("PauseButton");
        cm.SlideButton = Add<Button>("SlideButton");
        cm.loadingPanel = Make("LoadingPanel", active: false);
        cm.sound = SoundButton();
        cm.soundOn = Art("soundOn");
        cm.soundOff = Art("soundOff");

        var b = Add<Behaviours>("Behaviours");
        b.tempring = Add<Text>("Rings");
        b.tempsuperring = Add<Text>("SuperRings");
        b.tempamy = Add<Text>("SavedAmy");
        b.gameOverPaneltemp = gameOver;

        var tc = Add<TemplesCreator>("TemplesCreator");
        tc.powerup = Mover<PowerupScript>("Powerup", "Untagged", -90);
        tc.tunnel = Mover<TunnelMover>("Tunnel", "Untagged", 0);
        // Every template, the ring children included, leaves the object list inside the builder,
        // before Load calls Awake on what the builder made, so templates never wake, update or
        // collide; only copies from Instantiate act.
        foreach (var prefab in obpt.collect_obstacle.Concat(obpt.specialObjects).Append(tc.powerup).Append(tc.tunnel)) Engine.Prefab(prefab);

        Make("Ground").AddComponent<MeshRenderer>().gameObject.AddComponent<GroundControl>();
        // Temples alternate sides: i = 0, 1 and 2 give (-4, 0, 20), (4, 0, 40) and (-4, 0, 60).
        for (int i = 0; i < 3; i++) Add<TempleMover>("Temple").transform.position = new Vector3(i % 2 == 0 ? -4 : 4, 0, 20 + 20 * i);
        var destroyer = Add<Collider>("ItemsDestroyer");
        destroyer.transform.position = new Vector3(0, 0, -8);
        // An overlap needs each axis gap to be under half the summed sizes: against a 1×1×3 mover
        // box, that means |x| and |y| under 20.5 and a centre z between -10.5 and -5.5.
        destroyer.size = new Vector3(40, 40, 2);
        destroyer.gameObject.AddComponent<ItemsDestroyer>();
    }
}
