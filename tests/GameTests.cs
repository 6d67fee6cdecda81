/*
 * Plays the game through a Host built from level lines such as "finish 20 15.5" and drives it with
 * text commands ("tap", "run" seconds, "drag", "video", "next", "restart"), checking the status
 * line each command returns. The constructor clears the saved level and fragment count before
 * every test, so each run starts from level 1. Later tests take the model and snake view out of
 * the running level's container through Level and call their rules directly.
 */
using Adic;
using Common;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each feature played through the host as the player does it, then the rules the features rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so this reset runs before each one; without it, values
    /// saved by one test, such as the 5 fragments a win stores, would leak into the next.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteKey("currentLevel");
        PlayerPrefs.DeleteKey("fragments");
        // The static field is set separately because deleting the saved keys does not reset it.
        GlobalVars.currentLevel = 1;
    }

    /// <summary>
    /// Taps past the pre-game popup so the run is already moving before the test's first command.
    /// </summary>
    private static Host Play(params string[] level)
    {
        var host = new Host(level);
        host.Command("tap");
        return host;
    }

    /// <summary>What the running level's container holds.</summary>
    private class Level
    {
        [Inject]
        public GameControlModel model;

        [Inject]
        public SnakeView snake;

        public Level()
        {
            // Fills the [Inject] fields from the container; every use here follows the creation of
            // a Host whose level supplies them.
            this.Inject();
        }
    }

    [Fact]
    public void StartLoadsTheLevelScene()
    {
        Assert.NotNull(new Host("finish 20 15.5").Head);
    }

    [Fact]
    public void LevelStartShowsTheSavedValuesAndThePreGamePopup()
    {
        PlayerPrefs.SetInt("currentLevel", 4);
        PlayerPrefs.SetInt("fragments", 6);
        Assert.StartsWith("level 4 next 5 | fragments 6 | progress 1.00 | popup pregame", new Host("finish 20 15.5").Screen());
    }

    [Fact]
    public void ATapStartsTheRun()
    {
        var host = new Host("finish 20 15.5");
        Assert.Contains("popup none", host.Command("tap"));
        host.Command("run 1");
        // At level 1 one second of running moves the head about 10 along z, matching the speed of
        // 10 checked in SpeedGrowsWithTheLevelUpToItsMax.
        Assert.InRange(host.Head.position.z, 9.9f, 10.1f);
    }

    [Fact]
    public void ADragSteersWithinTheTrack()
    {
        var host = Play("finish 20 15.5");
        Assert.Contains("head x 15.80", host.Command("drag 3"));
        // The second drag right leaves x at 15.80, showing that x is clamped to the track edge.
        Assert.Contains("head x 15.80", host.Command("drag 3"));
        Assert.Contains("head x 15.50", host.Command("drag -3"));
    }

    [Fact]
    public void APickupAddsItsSegments()
    {
        // With the saved key deleted, the snake starts with 1 segment, so a pickup of 3 reads 4.
        Assert.Contains("fragments 4 |", Play("fragment 2 15.5 3", "finish 20 15.5").Command("run 0.5"));
        // A pickup and a bonus entered in the same frame both count, whichever comes first.
        Assert.Contains("fragments 4 | progress 0.76 | popup none | rage on", Play("rage 2 15.5", "fragment 2 15.5 3", "finish 20 15.5").Command("run 0.5"));
        Assert.Contains("fragments 4 | progress 0.76 | popup none | rage on", Play("fragment 2 15.5 3", "rage 2 15.5", "finish 20 15.5").Command("run 0.5"));
    }

    [Fact]
    public void AWallDrainsItsHitsThenLetsTheSnakeOn()
    {
        PlayerPrefs.SetInt("fragments", 5);
        var host = Play("wall 2 15.5 3", "finish 30 15.5");
        // Five saved segments minus the wall's 3 hits leaves 2, and the head is held short of z
        // 9.5 while the hits drain.
        Assert.Contains("fragments 2 |", host.Command("run 1"));
        Assert.InRange(host.Head.position.z, 7.5f, 9.5f);
        host.Command("run 1");
        // Once the wall is spent, the next second moves the head about 10 further.
        Assert.InRange(host.Head.position.z, 17.5f, 19.5f);
    }

    [Fact]
    public void ObstaclesTakeASegmentOrKill()
    {
        PlayerPrefs.SetInt("fragments", 3);
        var host = Play("obstacle 2 15.5 REMOVE_FRAGMENT", "obstacle 5 15.5 KILL_SNAKE", "finish 30 15.5");
        // The first obstacle takes one of 3 segments, leaving 2; in the next 0.4 seconds the head
        // reaches the killing obstacle at z 5.
        Assert.Contains("fragments 2 | progress 0.87 | popup none", host.Command("run 0.4"));
        Assert.Contains("popup loose", host.Command("run 0.4"));
        // The view can lose its last segment.
        SnakeView snake = new Level().snake;
        // The test passes if neither removal throws.
        snake.RemoveFragment();
        snake.RemoveFragment();
    }

    [Fact]
    public void RageMakesTheSnakeUnbreakableForThreeSeconds()
    {
        var host = Play("rage 2 15.5", "obstacle 5 15.5 KILL_SNAKE", "obstacle 40 15.5 KILL_SNAKE", "finish 60 15.5");
        Assert.Contains("popup none | rage on", host.Command("run 1"));
        // Rage is still on 3 seconds in, and the killing obstacle at z 5 was passed without a
        // loss.
        Assert.Contains("rage on", host.Command("run 2"));
        Assert.Contains("popup none | rage off", host.Command("run 0.5"));
        // With rage off, the obstacle at z 40 ends the run.
        Assert.Contains("popup loose", host.Command("run 1"));
    }

    [Fact]
    public void ProgressGoesFromOneToZero()
    {
        var host = Play("finish 20 15.5");
        // After one second the head is near z 10 of a finish at 20, so progress reads about half.
        Assert.Contains("progress 0.51", host.Command("run 1"));
        Assert.Contains("progress 0.03 | popup win", host.Command("run 1"));
    }

    [Fact]
    public void AWinSavesAndGoesOnToAFasterNextLevel()
    {
        PlayerPrefs.SetInt("fragments", 3);
        var host = Play("fragment 1 15.5 2", "finish 12 15.5");
        Assert.Contains("popup win", host.Command("run 1.5"));
        // The win stores 3 + 2 = 5 segments.
        Assert.Equal(5, PlayerPrefs.GetInt("fragments"));
        Assert.StartsWith("level 2 next 3 | fragments 5 | progress 1.00 | popup pregame", host.Command("next"));
        host.Command("tap");
        host.Command("run 1");
        // Level 2 covers 10.4 to 10.5 in a second against 10 at level 1.
        Assert.InRange(host.Head.position.z, 10.4f, 10.5f);
    }

    [Fact]
    public void ALossSavesAndRestartsTheSameLevel()
    {
        PlayerPrefs.SetInt("currentLevel", 2);
        PlayerPrefs.SetInt("fragments", 3);
        var host = Play("obstacle 2 15.5 REMOVE_FRAGMENT", "obstacle 4 15.5 KILL_SNAKE", "finish 30 15.5");
        Assert.Contains("popup loose", host.Command("run 1"));
        Assert.Equal(2, PlayerPrefs.GetInt("fragments"));
        // The loss stores 3 - 1 = 2 segments, and a restart keeps level 2 and puts the head back
        // at x 15.50, z 0.
        Assert.StartsWith("level 2 next 3 | fragments 2 | progress 1.00 | popup pregame | rage off | head x 15.50 z 0.00", host.Command("restart"));
    }

    [Fact]
    public void AWatchedVideoRevivesTheSnakeStuckOnAWall()
    {
        PlayerPrefs.SetInt("fragments", 6);
        var host = Play("wall 2 15.5 2", "wall 5 15.5 10", "finish 30 15.5");
        Assert.Contains("popup loose", host.Command("run 1"));
        float stuckAt = host.Head.position.z;
        // Only the 4 segments lost to the last wall come back.
        Assert.Contains("fragments 4 | progress 0.85 | popup none", host.Command("video"));
        host.Command("run 1");
        Assert.InRange(host.Head.position.z, stuckAt + 9.5f, stuckAt + 10.5f);
    }

    [Fact]
    public void ResetGoesBackToLevelOne()
    {
        PlayerPrefs.SetInt("currentLevel", 3);
        var host = new Host("finish 20 15.5");
        // The saved level 3 is dropped; a short run then returns the status line.
        new Level().model.ResetGame();
        Assert.StartsWith("level 1 next 2", host.Command("run 0.02"));
    }

    [Fact]
    public void AdPlacementNames()
    {
        Assert.Equal("REWARDED VIDEO", new AdPlacementEnum().GetPlacment("rewarded_video"));
        Assert.Equal("unknown", new AdPlacementEnum().GetPlacment("interstitial"));
    }

    [Fact]
    public void RageBlocksSegmentLossButNotAFall()
    {
        PlayerPrefs.SetInt("fragments", 3);
        var host = Play("rage 2 15.5", "obstacle 4 15.5 REMOVE_FRAGMENT", "obstacle 7 15.5 FALL", "finish 30 15.5");
        Assert.Contains("fragments 3 | progress 0.8", host.Command("run 0.5"));
        Assert.Contains("popup loose", host.Command("run 0.3"));
    }

    [Fact]
    public void LosingTheLastSegmentKills()
    {
        Assert.Contains("popup loose", Play("obstacle 2 15.5 REMOVE_FRAGMENT", "finish 30 15.5").Command("run 0.5"));
    }

    [Fact]
    public void GameControlModelLoadsOneSceneAndSavesAtLeastOneFragment()
    {
        new Host("finish 20 15.5");
        GameControlModel model = new Level().model;
        model.Restart();
        model.NextLevelClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel", 1));
        // Saving -2 loads back as 1, so the stored count never goes below one segment.
        model.saveFragmentValue(-2);
        Assert.Equal(1, model.loadFragmentValue());
    }

    [Fact]
    public void SpeedGrowsWithTheLevelUpToItsMax()
    {
        new Host("finish 20 15.5");
        SnakeView snake = new Level().snake;
        // With a range of 10 to 14, speed rises with the level: 10 at level 1, 11.5 at level 10
        // and 13 at level 100.
        foreach (var (level, speed) in new[] { (1, 10f), (10, 11.5f), (100, 13f) })
        {
            GlobalVars.currentLevel = level;
            snake.SetVerticalSpeed(10, 14);
            Assert.Equal(speed, GlobalVars.gameSpeed, 3);
        }
        // With a maximum of 12, level 100 is capped at 12.
        snake.SetVerticalSpeed(10, 12);
        Assert.Equal(12, GlobalVars.gameSpeed);
    }
}
