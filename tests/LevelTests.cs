/*
 * Plays levels through the host's text commands and checks the prefs, scenes and texts that
 * follow. Tests seed PlayerPrefs with pref commands before a load. Play, from GameTest, sets the
 * lives, loads a level and waits out its three-second countdown. After that, touch, hit, click and
 * wait act for the player and the clock.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelButtonsShowLocksAndStarsAndLoadTheirLevel()
    {
        Run("pref Chances 3", "pref Level2 1", "pref L1Finish 1", "pref HighCoinsLevel1 150", "load Levels");
        // Buttons come in object order, so index 0 belongs to Level1. With only Level2 set, the
        // first two buttons are open and the last three show their lock.
        LevelButton[] buttons = Engine.Objects.Select(g => g.GetComponent<LevelButton>()).Where(b => b != null).ToArray();
        Assert.Equal(new[] { true, true, false, false, false }, buttons.Select(b => b.GetComponent<Button>().interactable));
        Assert.Equal(new[] { false, false, true, true, true }, buttons.Select(b => b.Locked.enabled));
        Assert.True(buttons[0].Star2.activeSelf);
        // A locked button leaves the scene on Levels, while an open one loads its level.
        Run("press levelButton 3");
        Assert.Equal("Levels", Engine.Scene);
        Run("press levelButton 2");
        Assert.Equal("Level2", Engine.Scene);
    }

    [Theory]
    [InlineData(50, 1)]
    [InlineData(150, 2)]
    [InlineData(250, 3)]
    public void StarsFollowTheLevelsHighCoins(int coins, int star)
    {
        Run("pref L1Finish 1", "pref HighCoinsLevel1 " + coins, "load Levels");
        LevelButton first = Obj("levelButton").GetComponent<LevelButton>();
        Assert.Equal(new[] { star == 1, star == 2, star == 3 }, new[] { first.Star1.activeSelf, first.Star2.activeSelf, first.Star3.activeSelf });
    }

    [Fact]
    public void PlaysALevel()
    {
        // Character 2 with three bullets gives ShootBullet below something to fire. Half a second
        // in, the countdown still shows a digit, time is frozen and the pause button is hidden.
        Run("pref Chances 3", "pref CharacterSelected 2", "pref bullets 3", "load Level1", "wait 0.5");
        Assert.Contains(Text("StartCounter"), new[] { "1", "2", "3" });
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Obj("pauseBT").activeSelf);
        Run("wait 2.5");
        Assert.Equal("TAP!", Text("StartCounter"));
        Assert.False(Obj("StartCounter").GetComponent<Text>().enabled);
        Assert.True(Obj("pauseBT").activeSelf);
        Run("tap");
        Assert.Equal(5f, Obj("player").GetComponent<Rigidbody>().velocity.y, 3);
        Run("touch player coin");
        Assert.Equal("1", Text("coinCounter"));
        Assert.Equal("Score: 1", Text("ScoreText"));
        // One coin of Level1's 25 gives the progress bar an x scale of 1/25 = 0.04.
        Assert.Equal(1f / 25, Obj("GameProgress").GetComponent<Image>().rectTransform.localScale.x, 3);
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy"));
        Run("click ShootBullet");
        Assert.Equal("2", Text("bulletCounter"));
        Assert.Single(GameObject.FindGameObjectsWithTag("bullet"));
        Run("click OnPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Obj("pausePanel").activeSelf);
        Run("click OnUnPause");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ReachingTheTargetScoreUnlocksTheNextLevelAndSpawnsTheFinish()
    {
        // Starting from 49, Level2 reaches its 50-point target one second into play. That sets
        // Level3 and L2Finish but not Level4, spawns the finish and fills the bar.
        Run("pref Score 49");
        Play("Level2");
        Run("wait 1");
        Assert.Equal("Score: 50", Text("ScoreText"));
        Assert.Equal(new[] { 1, 1 }, new[] { Pref("Level3"), Pref("L2Finish") });
        Assert.Equal(0, Pref("Level4"));
        Assert.NotNull(Host.Find("finish"));
        Assert.Equal(1f, Obj("GameProgress").GetComponent<Image>().rectTransform.localScale.x, 3);
    }

    [Theory]
    [InlineData(2, "Level1")]
    [InlineData(1, "GameOver")]
    public void ADeathTakesALife(int chances, string next)
    {
        // Three seconds after the hit, two lives reload Level1 and one life goes to GameOver;
        // either way one life is spent.
        Play("Level1", chances);
        Run("hit player enemy");
        Assert.Null(Host.Find("player"));
        Run("wait 3");
        Assert.Equal(next, Engine.Scene);
        Assert.Equal(chances - 1, Pref("Chances"));
    }

    [Fact]
    public void TheLastLifeLostStartsTheGameOverClock()
    {
        Play("Level1", 1);
        // The scene changes about three seconds after the hit, so at wait 4 GameOver has run one
        // second. It shows 58s with replay locked.
        Run("hit player enemy", "wait 4");
        Assert.Equal("58s", Text("TimerText"));
        Assert.False(Interactable("RPbutton"));
    }

    [Fact]
    public void FinishingRefillsLivesAndOpensTheFinishScene()
    {
        Run("pref Score 24");
        Play("Level1", 1);
        // Score 24 plus a coin reaches Level1's 25. The finish refills lives to 3 despite the
        // later hit, and 2.1 seconds on, the finish scene shows level 1 with the coin banked.
        Run("touch player coin", "touch player finish", "add obstacle enemy", "hit player enemy");
        Assert.Equal(3, Pref("Chances"));
        Run("wait 2.1");
        Assert.Equal("LevelFinishScene", Engine.Scene);
        Assert.Equal(1, Pref("TotalCoins"));
        Assert.Equal("1", Text("FBLevelPosttxt"));
    }

    [Fact]
    public void CoinsCountIntoTheTotalOnce()
    {
        Run("pref TotalCoins 100");
        Play("Level1");
        // The two coins bank once at the first death, taking TotalCoins from 100 to 102. The
        // reload and a second death with no coins leave both prefs as they were.
        Run("touch player coin", "touch player coin", "hit player enemy", "wait 3");
        Assert.Equal(new[] { 102, 2 }, new[] { Pref("TotalCoins"), Pref("Coins") });
        Run("wait 3", "hit player enemy", "wait 3");
        Assert.Equal(new[] { 102, 2 }, new[] { Pref("TotalCoins"), Pref("Coins") });
    }

    [Fact]
    public void ADeathWithFewerCoinsKeepsTheHighCoins()
    {
        Run("pref HighCoins 100");
        Play("Level1", 2);
        // One coin is below the saved 100, so HighCoins and the Stats counter both stay at 100.
        Run("touch player coin", "hit player enemy", "wait 3");
        Assert.Equal(100, Pref("HighCoins"));
        Run("load Stats");
        Assert.Equal("100", Text("HighCoinCounter"));
    }

    [Fact]
    public void PickupsAddCoinsItemsAndPullCoins()
    {
        Play("Level1");
        Run("wait 61", "touch player diamond", "touch player crystal");
        Assert.Equal("10", Text("coinCounter"));
        Run("touch player gift");
        Assert.True(Obj("GiftPanel").activeSelf);
        // The gift adds a random 5 to 49 coins on top of the 10 from the diamond and crystal.
        Assert.Equal(10 + int.Parse(Text("GiftCounter")), int.Parse(Text("coinCounter")));
        Assert.InRange(int.Parse(Text("GiftCounter")), 5, 49);
        Run("touch player shield");
        Assert.Equal(new[] { 1, 1 }, new[] { Pref("Shield"), Pref("TotalShield") });
        Run("touch player magnet", "tap");
        Transform ball = Obj("player").transform, coin = Host.Find("coin").transform;
        // With the magnet on, a coin placed 3 units away must be pulled to between 2.5 and 2.9
        // units within 0.02 seconds.
        coin.position = ball.position + new Vector3(3, 0, 0);
        Run("wait 0.02");
        Assert.InRange(Vector3.Distance(coin.position, ball.position), 2.5f, 2.9f);
        Run("hit player enemy");
        Assert.Equal(new[] { 1, 1 }, new[] { Pref("Diamonds"), Pref("Crystals") });
    }

    [Fact]
    public void AHeartAddsALife()
    {
        Run("pref Score 25");
        Play("Level1", 2);
        Run("wait 1", "touch player heart");
        Assert.Equal("ChancesSprite2", Sprite("ChancesImage"));
        Assert.Equal(1, Pref("LifeGiven"));
        // The next heart, at score 51, finds the lives full.
        Run("wait 150", "touch player heart", "add obstacle enemy", "hit player enemy");
        // Lives were full at 3, so this hit leaves 2.
        Assert.Equal(2, Pref("Chances"));
    }

    [Fact]
    public void ASavedShieldTakesTheNextHit()
    {
        Run("pref Shield 2");
        Play("Level1", 2);
        Run("click UseShield", "wait 1");
        Assert.Equal("8 s", Text("ShieldTimeCounter"));
        Assert.True(Obj("ShieldCover").activeSelf);
        Assert.Equal(1, Pref("Shield"));
        // Inside the shield's time the hit costs no life and leaves the player tagged player.
        Run("hit player enemy", "wait 3");
        Assert.Equal("player", Host.Find("player").tag);
        Assert.False(Obj("ShieldCover").activeSelf);
        Assert.Equal(2, Pref("Chances"));
    }

    [Fact]
    public void AHitAfterTheShieldsTimeCostsALife()
    {
        Run("pref Shield 2", "pref ShieldTimer 2");
        Play("Level1");
        // ShieldTimer 2 drops the shield within three seconds, so the next hit reloads Level1 with
        // one life fewer.
        Run("click UseShield", "wait 3");
        Assert.False(Obj("ShieldCover").activeSelf);
        Run("hit player enemy", "wait 2");
        Assert.Equal("Level1", Engine.Scene);
        Assert.Equal(2, Pref("Chances"));
    }

    [Fact]
    public void RandomSpawnerSpawnsScoresUnlocksAndSpeedsUp()
    {
        // Adding the spawner to Level1 at score 49 unlocks Level2 and shows the next-level panel
        // at once. Six seconds later it has scored to 50, raised DiffLevel to 2, put one child
        // under MainCamera and hidden the panel.
        Run("pref Chances 3", "pref Score 49", "load Level1", "add SpwanRandomObstacles");
        var spawner = Host.Find("SpwanRandomObstacles").GetComponent<SpwanRandomObstacles>();
        Assert.Equal(1, Pref("Level2"));
        Assert.True(spawner.NextLevelPanel.activeSelf);
        Run("wait 6");
        Assert.Equal("Score: 50", spawner.ScoreText.text);
        Assert.Equal(2, Pref("DiffLevel"));
        Assert.Equal(1, Host.Find("MainCamera").transform.childCount);
        Assert.False(spawner.NextLevelPanel.activeSelf);
    }
}
