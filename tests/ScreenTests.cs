/*
 * Checks the GameOver, Objectives, Stats and finish screens, Facebook sharing and the example
 * menus. The Facebook tests call FB.LogOut first so each one starts logged out. The ads restore
 * lives from zero, lock both ad buttons and open replay, but change nothing while a life remains.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void ARewardedAdRestoresThreeLivesAndLetsThePlayerReplay()
    {
        // Coins 30 beats HighCoins 10, so GameOver saves 30 as the best, and after one second its
        // clock shows 58s. The rewarded ad gives three lives and ChancesSprite2; the interstitial
        // gives two lives and ChancesSprite1.
        Run("pref GameOver 1", "pref Coins 30", "pref HighCoins 10", "load GameOver", "wait 1");
        Assert.Equal("58s", Text("TimerText"));
        Assert.Equal(30, Pref("HighCoins"));
        Assert.False(Interactable("RPbutton"));
        Run("click ShowRewardBasedAd");
        Assert.Equal(3, Pref("Chances"));
        Assert.Equal("ChancesSprite2", Sprite("ChancesImage"));
        Assert.Equal(new[] { true, false, false }, new[] { Interactable("RPbutton"), Interactable("IAbutton"), Interactable("RAbutton") });
        Run("click Replay");
        Assert.True(Obj("ReplayPanel").activeSelf);
        // Replaying from the panel goes to the level list and clears ReplayTimer to 0.
        Run("click ReplayCurrentLevel");
        Assert.Equal("Levels", Engine.Scene);
        Assert.Equal(0, Pref("ReplayTimer"));
    }

    [Fact]
    public void AnInterstitialAdRestoresTwoLives()
    {
        Run("pref GameOver 1", "load GameOver", "click ShowInterstitialAd");
        Assert.Equal(2, Pref("Chances"));
        Assert.Equal("ChancesSprite1", Sprite("ChancesImage"));
        Assert.Equal(new[] { true, false, false }, new[] { Interactable("RPbutton"), Interactable("IAbutton"), Interactable("RAbutton") });
        Run("click Menu");
        Assert.Equal("MenuScene", Engine.Scene);
        Assert.Equal(new[] { 2, 0 }, new[] { Pref("Chances"), Pref("ReplayTimer") });
    }

    [Fact]
    public void NoRewardWhileLivesRemain()
    {
        Run("pref Chances 1", "load GameOver", "click ShowRewardBasedAd");
        Assert.Equal(1, Pref("Chances"));
        Assert.True(Interactable("RPbutton"));
        Run("click ChangeLevels");
        Assert.Equal("Levels", Engine.Scene);
    }

    [Fact]
    public void ObjectivesTickFromSavedProgress()
    {
        Run("pref L1Finish 1", "pref TotalCoins 1000", "pref Diamonds 10", "pref 4 1", "load Objectives");
        // Of the eleven objectives, only 1, 2, 5 and 6 show ObjComp after L1Finish, 1000 total
        // coins, 10 diamonds and key 4 are seeded.
        Assert.Equal(new[] { 1, 2, 5, 6 }, Enumerable.Range(1, 11).Where(i => Sprite("Obj" + i + "Comp") == "ObjComp"));
    }

    [Fact]
    public void StatsShowCountersResetAllAndToggleMute()
    {
        Run("pref HighCoins 120", "pref TotalCoins 900", "pref Shield 3", "pref Diamonds 4", "pref Chances 1", "load Stats");
        Assert.Equal(new[] { "120", "900", "3", "4" }, new[] { Text("HighCoinCounter"), Text("TotalCoinsCounter"), Text("shieldCounter"), Text("DiamondCounter") });
        // Mute flips MUTE between 1 and 0 and swaps the button sprite with it.
        Run("click Mute");
        Assert.Equal(1, Pref("MUTE"));
        Assert.Equal("mute", Sprite("mutebt"));
        Run("click Mute");
        Assert.Equal(0, Pref("MUTE"));
        Assert.Equal("unmute", Sprite("mutebt"));
        // ResetAll leaves Chances as the only pref key and zeroes the counters. Back then raises
        // Chances to 3.
        Run("click ResetOpen", "click ResetAll");
        Assert.Equal(new[] { "Chances" }, Engine.Prefs.Keys);
        Assert.Equal(new[] { "0", "0" }, new[] { Text("HighCoinCounter"), Text("TotalCoinsCounter") });
        Assert.False(Obj("ResetPanel").activeSelf);
        Run("click Back");
        Assert.Equal(3, Pref("Chances"));
    }

    [Fact]
    public void LeavingStatsWithNoLivesAndNoClockRefillsTwo()
    {
        Run("pref Chances 0", "pref HasPlayed 1", "load Stats", "click Back");
        Assert.Equal(2, Pref("Chances"));
    }

    [Fact]
    public void SharesTheFinishedLevelOnceLoggedIn()
    {
        FB.LogOut();
        // L2Finish makes the scene show level 2. The post panel shows within 0.1 seconds and hides
        // within three, and Share then ends the log with a number on its own line.
        Run("pref L2Finish 1", "load LevelFinishScene");
        Assert.Equal("2", Text("FBLevelPosttxt"));
        Run("click NewShare", "wait 0.1");
        Assert.True(Obj("FBScorePost").activeSelf);
        Assert.Contains("POSTING RESULT Success Response", Log);
        Run("wait 3");
        Assert.False(Obj("FBScorePost").activeSelf);
        Run("click Share");
        Assert.Matches("\n[0-9]+\n$", Log);
    }

    [Fact]
    public void AFirstPlayerShareLogsInThenPostsAndThePanelSharesAgain()
    {
        FB.LogOut();
        // Each PlayerShare click must post once, giving two success posts and no error. The share
        // panel hides within four seconds.
        Run("load LevelFinishScene", "click PlayerShare", "wait 0.1");
        Assert.Contains("POSTING RESULT Success Response", Log);
        Assert.True(Obj("fbsharepanel").activeSelf);
        Run("wait 4");
        Assert.False(Obj("fbsharepanel").activeSelf);
        Run("click PlayerShare", "wait 0.1");
        Assert.Equal(2, Log.Split("POSTING RESULT Success Response").Length - 1);
        Assert.DoesNotContain("Error Response", Log);
    }

    [Fact]
    public void ExampleMenusRefreshTheTokenLogAnEventAndGetAppLinks()
    {
        FB.LogOut();
        Run("add AccessTokenMenu", "gui Refresh Access Token");
        Assert.Contains("Error Response:\nNo access token", Log);
        Run("load LevelFinishScene", "click LogIn", "add AccessTokenMenu", "gui Refresh Access Token");
        Assert.Contains("Success Response:\n{\"access_token\"", Log);
        Run("add AppEvents", "gui Log FB App Event");
        Assert.Contains("App event fb_mobile_achievement_unlocked fb_description=Clicked 'Log AppEvent' button", Log);
        Run("add AppLinks", "gui Get App Link");
        Assert.Contains("Success Response:\n{\"url\":\"\"}", Log);
        Run("gui Fetch Deferred App Link");
        Assert.Equal(2, Log.Split("{\"url\":\"\"}").Length - 1);
        // On LinuxPlayer the deferred-link button is not offered. host.Run is called directly
        // because Run would fail on the expected error line.
        Application.platform = RuntimePlatform.LinuxPlayer;
        host.Run("gui Fetch Deferred App Link");
        Assert.Contains("error: no button Fetch Deferred App Link", Log);
    }

    [Fact]
    public void ThingsMoveSpinScrollAndMute()
    {
        // With MUTE 1 both audio sources start muted, and a ball hitting the ground bounces up at
        // 4.8 to 6.
        Run("pref MUTE 1", "load MenuScene", "hit ball1 ground");
        Assert.True(Obj("music").GetComponent<AudioSource>().mute);
        Assert.True(Obj("sound").GetComponent<AudioSource>().mute);
        Assert.InRange(Obj("ball1").GetComponent<Rigidbody>().velocity.y, 4.8f, 6f);
        Run("load CharaterSelector");
        Assert.NotEqual(0f, Obj("character0").transform.rotation.y);
        // The bullets and character prefs are set after this first load, so the second load of
        // Level4 below starts with them before ShootBullet. A grounded enemy bounces and moves
        // left at 1.6, and a bullet flies right at 10 and is gone 2.6 seconds later.
        Run("pref Chances 3", "load Level4", "wait 3", "pref bullets 3", "pref CharacterSelected 2");
        Assert.Equal(-5f, Obj("scrollingBackground").GetComponent<Rigidbody>().velocity.x);
        Assert.True(Obj("background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x > 0.1f);
        Run("hit enemy ground");
        Assert.InRange(Host.Find("enemy").GetComponent<Rigidbody>().velocity.y, 4.8f, 6f);
        Assert.Equal(-1.6f, Host.Find("enemy").GetComponent<Rigidbody>().velocity.x, 3);
        Run("load Level4", "wait 3", "click ShootBullet");
        Assert.Equal(10f, Host.Find("bullet").GetComponent<Rigidbody>().velocity.x, 3);
        Run("wait 2.6");
        Assert.Null(Host.Find("bullet"));
    }
}
