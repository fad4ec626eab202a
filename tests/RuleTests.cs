/*
 * These tests check the timing and placement rules that the jobs depend on. Each test starts at
 * the main menu through GameTest. It then changes PlayerPrefs, statics or a spawner's arrays
 * before or during a run, and watches the result. Time moves either through wait commands or
 * through Engine.Frame calls with a fixed step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GoogleMobileAds.Api;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(1000f, 1000)]
    [InlineData(1f, 3)]
    public void HighScoreIsSavedOnlyWhenBeaten(float saved, int kept)
    {
        // Seeded before the run: a saved 1000 must survive a score of 3, but a saved 1 is replaced
        // by 3.
        PlayerPrefs.SetFloat("HighestScore", saved);
        Play();
        Behaviours.die(null);
        Run("wait 0.1");
        Assert.Equal(kept, (int)PlayerPrefs.GetFloat("HighestScore"));
        Assert.Equal("Highest Score : " + kept, Find<PlayerModel>("Sonic").gameOverHighScore.text);
    }

    [Fact]
    public void PaceRisesAt60And140SecondsForNewObjects()
    {
        Play();
        // Play already spent 3.3 s, so 56.5 s more makes 59.8 s (still 0.5) and 0.5 s more makes
        // 60.3 s (0.6).
        Run("wait 56.5");
        Assert.Equal(0.5f, Flags_Const.speed);
        Run("wait 0.5");
        Assert.Equal(0.6f, Flags_Const.speed);
        var bar = Ahead(Spawner.collect_obstacle[0], 80);
        Run("wait 0.5");
        // The bar spawned after the rise is expected at 80 − 30 × 0.6 = 62, to two decimal places.
        Assert.Equal(80 - 30 * 0.6f, bar.transform.position.z, 2);
        // Removed so it cannot reach the player in their lane during the long wait.
        Object.Destroy(bar);
        // 60.3 + 0.5 + 80 gives 140.8 s, past the second rise.
        Run("wait 80");
        Assert.Equal(0.75f, Flags_Const.speed);
    }

    [Fact]
    public void SpecialEvery20SecondsAndTunnelEvery19()
    {
        Play(false);
        Run("axis Horizontal 1");
        var first = new Dictionary<string, float>();
        // 25 × 60 frames of 1/60 s cover 25 seconds of game time.
        for (int f = 0; f < 25 * 60; f++)
        {
            Engine.Frame(1 / 60f);
            // TryAdd keeps only the first time each name appears.
            foreach (var g in Engine.Objects) first.TryAdd(g.name, Time.time);
        }
        Assert.InRange(first["Powerup"], 5, 5.5f);
        Assert.InRange(first["Tunnel"], 20, 20.5f);
        Assert.InRange(first.Where(p => p.Key == "Cage" || p.Key == "SuperRing").Min(p => p.Value), 23, 24.7f);
        Assert.InRange(first.Where(p => p.Key != "Cage" && p.Key != "SuperRing").Max(p => p.Value), 4.6f, 24.7f);
    }

    [Fact]
    public void SpawnGoesToZ90WithXAndYByItsTag()
    {
        var rule = new Dictionary<string, (float y, float min, float max)>
        {
            // Each tag maps to its expected height and to the bounds for x.
            ["bar1Up"] = (0.2f, 0, 0.1f), ["bar2Up"] = (0, -0.6f, 0.6f), ["sawObstacle"] = (0.5f, 0, 0.1f),
            ["takeGold"] = (0.4f, -0.7f, 0.1f), ["chwika"] = (0.9f, 0, 0.1f), ["bar3down"] = (0.5f, 0, 0.001f),
            ["topSpeed"] = (0.7f, -0.01f, 0.01f), ["eggman"] = (1.05f, -0.7f, 0.7f), ["helpAmy"] = (0, -0.7f, 0.7f),
            ["takeSuper"] = (0.5f, -0.7f, 0.7f),
        };
        Play(false);
        Run("axis Horizontal 1", "wait 3");
        // ToList takes a snapshot, since Concat is lazy and the loop replaces collect_obstacle.
        foreach (var prefab in Spawner.collect_obstacle.Concat(Spawner.specialObjects).ToList())
        {
            // Every slot of the array holds this prefab, so the next spawn is this prefab.
            Spawner.collect_obstacle = Enumerable.Repeat(prefab, 8).ToArray();
            Run("wait 1.5");
            var spawn = Engine.Objects.Last(g => g.tag == prefab.tag).transform.position;
            var (y, min, max) = rule[prefab.tag];
            // The bounds are ordered so that InRange always gets the lower bound first.
            Assert.InRange(spawn.x, min < max ? min : max, min < max ? max : min);
            Assert.Equal(y, spawn.y, 3);
            // The upper bound sits just under 90 because the spawn may have moved toward the
            // player before it is read.
            Assert.InRange(spawn.z, 60, 89.9f);
        }
    }

    [Fact]
    public void MoversAreRemovedByTheirOwnLimitsAndTheDestroyer()
    {
        Play();
        var bulk = Ahead(Spawner.collect_obstacle[3], -11);
        var bar = Ahead(Spawner.collect_obstacle[0], -5);
        var temple = GameObject.Find("Temple");
        temple.transform.position = new Vector3(-4, 0, -19);
        Run("wait 0.05");
        // Destroyed Unity objects convert to false: after 0.05 s the bar at −5 and the temple at
        // −19 are gone, while the bulk at −11 lasts until 0.07 s.
        Assert.True(bulk);
        Assert.False(bar || temple);
        Run("wait 0.02");
        Assert.False(bulk);
    }

    [Fact]
    public void NewRunStartsWithNoVerticalVelocityLeftFromTheLast()
    {
        // A leftover velocity from an earlier run, which Play must clear.
        PlayerModel.verticalVelocity = 4;
        Play();
        Run("wait 0.2");
        Assert.Equal(0, Player.position.y);
    }

    [Fact]
    public void DeathFlaggedWhilePausedStillEndsTheRun()
    {
        Play();
        Run("click pause");
        // The death is flagged while the game is paused.
        Behaviours.die(null);
        Run("wait 0.1");
        Assert.False(Flags_Const.isPlayerAlive);
    }

    [Fact]
    public void NoAdShowsWhileLoadsFailAndTheNextLoadsComeByThemselves()
    {
        // Resets again so the load-failure counts are in place before the menu loads its ads.
        Engine.Reset();
        AppLovin.failLoads = InterstitialAd.failLoads = 2;
        Engine.Load("MainMenu");
        Run("wait 0.02");
        AdsController.showAds();
        // The banner line also contains "shown", so it is removed before checking that no
        // interstitial appeared.
        Assert.DoesNotContain("shown", log.ToString().Replace("Banner banner-id shown", ""));
        Run("wait 0.02");
        AdsController.showAds();
        AdsController.showAds();
        Assert.Contains("AppLovin interstitial shown", log.ToString());
        Assert.Contains("Interstitial interstitial-id shown", log.ToString());
    }
}
