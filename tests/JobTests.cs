/*
 * These tests play the game's scenes through text commands passed to Program.Run: clicks, waits,
 * axis and key input, and touches. They then check scene objects, static flags, PlayerPrefs and
 * the text written to the console. Each test first builds a GameTest, which captures the console,
 * resets the engine and the scripts' statics, and lets the main menu run briefly. Play then starts
 * a run, and tests that want a quiet run place prefabs themselves with Ahead. Parallel test runs
 * are turned off because every test shares the engine, the statics and Console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would.</summary>
public abstract class GameTest
{
    /// <summary>
    /// Collects everything written to Console, so sound, ad and URL events are checked as text
    /// through Logged.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs again before every test.
    /// </summary>
    protected GameTest()
    {
        // A new process: fresh engine and the scripts' statics at their first values, then the menu's first frames.
        Console.SetOut(log);
        Engine.Reset();
        // These statics keep their values between tests in one process, so each is put back to the
        // value later tests expect, such as a speed of 0.5.
        Flags_Const.soundOn = true;
        Flags_Const.speed = 0.5f;
        Behaviours.isObstTouched = PlayerModel.isFlying = PlayerModel.isMaxSpeed = false;
        PlayerModel.verticalMultiplier = 2.5f;
        Scenes.Register();
        Engine.Load("MainMenu");
        // Lets the menu run its first frames, so MainMenuOpens finds the banner, interstitial and
        // theme lines already logged.
        Run("wait 0.1");
    }

    protected static void Run(params string[] lines)
    {
        // Lines run in the given order, and a "wait" line advances game time before the next line
        // runs.
        foreach (var line in lines) Program.Run(line);
    }

    /// <summary>
    /// GameObject.Find gives null for a missing object, so this throws when the object is missing;
    /// absence checks call GameObject.Find directly instead.
    /// </summary>
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<Text>(name).text;
    /// <summary>
    /// Depends on Flags_Const.playerName, so it is only meaningful once a run has set the chosen
    /// character.
    /// </summary>
    protected static Transform Player => GameObject.Find(Flags_Const.playerName).transform;
    protected static Obstacles_Points Spawner => Find<Obstacles_Points>("Obstacles_Points");
    protected bool Logged(string line) => log.ToString().Contains(line);

    /// <summary>Starts a run with character 0; with quiet, nothing spawns by itself and the intro is over.</summary>
    protected static void Play(bool quiet = true)
    {
        // Later lookups of "Sonic" after Play rely on character 0 being chosen here.
        Run("click select_char 0", "wait 0.1");
        if (!quiet) return;
        // One chained assignment turns off both spawners.
        Spawner.enabled = Find<TemplesCreator>("TemplesCreator").enabled = false;
        // Waits past the intro, which RunScoresAndCameraFollows shows still going at 1 s into the
        // run and over by 3.5 s.
        Run("wait 3.2");
    }

    /// <summary>A copy of the prefab in the player's lane, z units ahead.</summary>
    protected static GameObject Ahead(GameObject prefab, float z = 6)
    {
        var g = UnityEngine.Object.Instantiate(prefab);
        // Keeps the prefab's own height, takes the player's lane and sets the distance; with the
        // default z this is 6 units ahead.
        g.transform.position = new Vector3(Player.position.x, g.transform.position.y, z);
        return g;
    }

}

/// <summary>One test a job of shared/jobs.md.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void MainMenuOpens()
    {
        Assert.True(PlayerPrefs.HasKey("selected_char"));
        Assert.True(Logged("Banner banner-id shown at Top") && Logged("Interstitial interstitial-id loaded") && Logged("Sound play menuTheme"));
        Assert.Equal("Highest Score : 0", Text("HighestScore"));
        Assert.Null(GameObject.Find("TutorialPanel"));
    }

    [Fact]
    public void TutorialOpensAndCloses()
    {
        Run("click openTutorial");
        Assert.NotNull(GameObject.Find("TutorialPanel"));
        Run("click closeTutorial");
        Assert.Null(GameObject.Find("TutorialPanel"));
    }

    [Fact]
    public void SoundTurnsOffAndOnAcrossScenes()
    {
        Run("click soundOnOff");
        Assert.False(Flags_Const.soundOn);
        // The button's override sprite shows which sound state the menu displays.
        Assert.Equal("soundOff", Find<Image>("SoundButton").overrideSprite.name);
        Assert.True(Logged("Sound stop menuTheme"));
        // The muted state must carry into the game scene, so the game theme must not start there.
        Play(false);
        Assert.False(Logged("Sound play gameTheme"));
        Run("click soundOnOff");
        Assert.True(Flags_Const.soundOn && Logged("Sound play gameTheme"));
        Assert.Equal("soundOn", Find<Image>("SoundButton").overrideSprite.name);
    }

    [Theory]
    [InlineData(1, "Shadow")]
    [InlineData(2, "Amy")]
    [InlineData(7, "Sonic")]
    public void ChosenCharacterRuns(int id, string name)
    {
        Run("click goToGame");
        Assert.NotNull(GameObject.Find("SelectCharPanel"));
        // Each data row pairs a character id with the object name that run should contain.
        Run($"click select_char {id}", "wait 0.1");
        Assert.True(Logged("Banner banner-id hidden"));
        Assert.Equal(id, PlayerPrefs.GetInt("selected_char"));
        Assert.Equal("GameScene", Engine.scene);
        // Exactly one Player-tagged object may exist, and it must be the chosen one.
        Assert.Equal(new[] { name }, Engine.Objects.Where(g => g.tag == "Player").Select(g => g.name));
        Assert.Equal(name, Flags_Const.playerName);
    }

    [Fact]
    public void RunScoresAndCameraFollows()
    {
        Play(false);
        Run("wait 1");
        Assert.Equal("gangnaming", Find<Animator>("Sonic").state);
        Assert.True(GameObject.Find("Main Camera").transform.position.y > 3);
        Run("wait 2.5");
        Assert.Equal("run", Find<Animator>("Sonic").state);
        Assert.Equal("3", Text("Score"));
        Assert.True(Find<Renderer>("Ground").material.mainTextureOffset.y < 0);
        Run("axis Horizontal 1", "wait 0.5");
        var camera = GameObject.Find("Main Camera").transform.position;
        // The camera must not follow the player sideways: x stays 0 and y is back at 2.5 once the
        // intro is over.
        Assert.True(Player.position.x > 1 && camera.x == 0 && camera.y == 2.5f);
        Run("wait 8");
        Assert.True(GameObject.Find("Main Camera").transform.rotation.z > 0.2f);
    }

    [Fact]
    public void SteerJumpAndSlide()
    {
        Play();
        Run("axis Horizontal -1", "wait 0.5", "axis Horizontal 0");
        // The third argument compares to one decimal place, so small step differences still pass.
        Assert.Equal(-1.5f, Player.position.x, 1);
        Run("touch 900 100", "wait 0.5");
        Assert.Equal(0, Player.position.x, 1);
        Run("touch 100 100", "wait 0.5");
        Assert.Equal(-1.5f, Player.position.x, 1);
        // A touch marked as over the UI must not steer the player.
        Run("touch 900 100 ui", "wait 0.5", "touch up");
        Assert.Equal(-1.5f, Player.position.x, 1);
        Run("key Jump", "wait 0.2", "key Jump up");
        Assert.True(Player.position.y > 1);
        Run("wait 1", "touch 500 1500", "wait 0.1", "touch up");
        Assert.True(Player.position.y > 0.5f);
        Run("wait 1");
        Assert.Equal(0, Player.position.y);
        Run("click slide", "wait 0.4");
        // The collider is short while sliding and back to full height 0.1 s later.
        Assert.Equal(0.003f, Find<CharacterController>("Sonic").height);
        Run("wait 0.1");
        Assert.Equal(0.012f, Find<CharacterController>("Sonic").height);
    }

    [Fact]
    public void ObstaclesAndPickupsCome()
    {
        Play(false);
        Run("axis Horizontal 1", "wait 5");
        Assert.Contains(Engine.Objects, g => g.transform.position.z > 40 && g.transform.position.z < 90 && g.tag != "Untagged");
        Run("wait 0.5");
        // Only the x of the vector literal is compared, to two decimal places; the pickup must
        // also have moved toward the player.
        Assert.Equal(new Vector3(-0.04f, 2.45f, 58.63f).x, GameObject.Find("Powerup").transform.position.x, 2);
        Assert.True(GameObject.Find("Powerup").transform.position.z < 58.63f);
        Assert.True(Flags_Const.isPlayerAlive);
        // Element 5 is the fly bar, as FlyBarLiftsThePlayerInSlowMotion shows, placed 60 units
        // ahead.
        var bar = Ahead(Spawner.collect_obstacle[5], 60);
        // Steps frames directly with a fixed 1/30 s, so 15 frames make half a second and the bar
        // is expected 15 units nearer.
        for (int f = 0; f < 15; f++) Engine.Frame(1 / 30f);
        Assert.Equal(45, bar.transform.position.z, 2);
    }

    [Fact]
    public void RingsSuperRingsAndCaptiveAreCollected()
    {
        Play();
        var bulk = Ahead(Spawner.collect_obstacle[3]);
        Ahead(Spawner.specialObjects[1], 14);
        Ahead(Spawner.specialObjects[0], 10);
        Run("wait 0.5");
        Assert.Equal(("3", "1", "1"), (Text("Rings"), Text("SuperRings"), Text("SavedAmy")));
        Assert.All(new[] { 0, 1, 2 }, i => Assert.False(bulk.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled));
        Assert.True(Logged("Sound play ring") && Logged("Sound play superRing") && Logged("Sound once breakCage") && Logged("Sound once rescue"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(4)]
    public void ObstacleEndsTheRun(int obstacle)
    {
        Play();
        // Seeded so the test can see the death reset rings to 0.
        Flags_Const.rings = 5;
        var hit = Ahead(Spawner.collect_obstacle[obstacle]);
        Run("wait 0.3");
        Assert.False(Flags_Const.isPlayerAlive);
        Assert.True(Find<Animator>("Sonic").state == "die" && Logged("Sound once die"));
        // The high score is stored as a float and truncated here for the comparison.
        Assert.Equal(3, (int)PlayerPrefs.GetFloat("HighestScore"));
        Assert.Equal(("Your Score : 3", "Highest Score : 3"), (Find<PlayerModel>("Sonic").gameOverScore.text, Find<PlayerModel>("Sonic").gameOverHighScore.text));
        Assert.Equal((0, 0.5f, false), (Flags_Const.rings, Flags_Const.speed, Flags_Const.gameStarted));
        // Captured so the test can check that obstacles stop moving after the death.
        var z = hit.transform.position.z;
        Run("wait 1.5");
        Assert.Equal(z, hit.transform.position.z);
        // The game-over panel must appear between 1.8 s and 2.4 s after the hit, and the pause
        // button is gone by then.
        Assert.Null(GameObject.Find("PauseButton"));
        Assert.Null(GameObject.Find("GameOverPanel"));
        Run("wait 0.6");
        Assert.NotNull(GameObject.Find("GameOverPanel"));
    }

    [Fact]
    public void FlyBarLiftsThePlayerInSlowMotion()
    {
        Play();
        Ahead(Spawner.collect_obstacle[5]);
        Run("wait 0.3");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Camera2"));
        Assert.NotNull(GameObject.Find("SonicEffect"));
        Assert.True(Logged("Sound once fly") && Find<Animator>("Sonic").state == "fly");
        // A takeGold object is expected at height 3 in the player's lane.
        Assert.Contains(Engine.Objects, g => g.tag == "takeGold" && g.transform.position.y == 3 && g.transform.position.x == Player.position.x);
        Run("wait 1");
        Assert.True(Player.position.y > 0.3f);
        Run("wait 2.5");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Camera2"));
        Assert.Null(GameObject.Find("SonicEffect"));
    }

    [Fact]
    public void TopSpeedShakesTheCamera()
    {
        Play();
        Ahead(Spawner.collect_obstacle[6]);
        Run("wait 0.3");
        Assert.NotEqual(2.5f, GameObject.Find("Main Camera").transform.position.y);
        Assert.NotNull(GameObject.Find("SonicEffect"));
        Assert.True(Logged("Sound once topSpeed"));
        Run("wait 1.3");
        Assert.Null(GameObject.Find("SonicEffect"));
        // The top-speed effect and flag end by 1.6 s, but the camera needs until 2.3 s to settle
        // back to 2.5.
        Assert.False(PlayerModel.isMaxSpeed);
        Run("wait 0.7");
        Assert.Equal(2.5f, GameObject.Find("Main Camera").transform.position.y);
        // The top-speed sound must be logged exactly once for one pickup.
        Assert.Single(log.ToString().Split(Environment.NewLine), l => l == "Sound once topSpeed");
    }

    [Fact]
    public void PauseFreezesAndResumeGoesOn()
    {
        Play();
        var bar = Ahead(Spawner.collect_obstacle[0], 60);
        Run("click pause", "wait 1");
        Assert.NotNull(GameObject.Find("PausePanel"));
        // Score and obstacle both stay frozen for the whole second of pause.
        Assert.Equal(("3", 60f), (Text("Score"), bar.transform.position.z));
        Run("click resume", "wait 1");
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.Equal("4", Text("Score"));
        Assert.True(bar.transform.position.z < 60);
    }

    [Fact]
    public void BackToMenuRateAndQuit()
    {
        Play();
        // Ends the run directly, without any obstacle.
        Behaviours.die(null);
        Run("click backToMenu", "wait 1.3");
        Assert.NotNull(GameObject.Find("LoadingPanel"));
        // The interstitial appears between 1.3 s and 1.5 s after leaving the run.
        Assert.False(Logged("AppLovin interstitial shown"));
        Run("wait 0.2");
        Assert.True(Logged("AppLovin interstitial shown"));
        Run("wait 2.6");
        Assert.Equal("MainMenu", Engine.scene);
        Assert.Equal("Highest Score : 3", Text("HighestScore"));
        Run("click rateUs", "click quit");
        Assert.True(Logged("Open URL market://details?id=") && Engine.quit);
        // Cleared so the in-game quit check below starts from false.
        Engine.quit = false;
        Play(false);
        Run("click quitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AdsKeepOneControllerAndReloadAfterUse()
    {
        // Captured before the run so the test can show the same controller survives going to the
        // game and back.
        var ads = AdsController.i;
        Play();
        Run("click backToMenu", "wait 4.1");
        Assert.Same(ads, AdsController.i);
        Assert.Single(Engine.Objects, g => g.name == "AdsController");
        Assert.True(Logged("Banner banner-id hidden"));
        // With Unity Ads ready, the three calls must log, in order, a Unity ad, an AppLovin
        // interstitial, then the other interstitial followed by its reload.
        Advertisement.ready = true;
        AdsController.showAds();
        AdsController.showAds();
        AdsController.showAds();
        Assert.Equal(new[] { "Unity Ads ad shown", "AppLovin interstitial shown", "Interstitial interstitial-id shown", "Interstitial interstitial-id loaded" },
            log.ToString().Split(Environment.NewLine).SkipWhile(l => !l.StartsWith("Unity Ads")).Take(4));
        Run("wait 0.1");
        // AppLovin must have a preloaded interstitial again shortly after use.
        Assert.True(AppLovin.HasPreloadedInterstitial());
    }
}
