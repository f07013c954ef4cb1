/*
 * Checks the main menu buttons and the lives clock that runs across the menu scenes, with the
 * clock seeded through StartClock. While a two-second clock runs Chances reads 0, and once it
 * expires each listed scene refills two lives. With 30 seconds left, Play or confirm sends the
 * player to GameOver instead.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuPlaysPausesAndExits()
    {
        Run("click Pause");
        Assert.Equal(0f, Time.timeScale);
        Run("click Play");
        Assert.Equal("Levels", Engine.Scene);
        Assert.Equal(3, Pref("Chances"));
        Assert.Equal(1, Pref("HasPlayed"));
        Run("click MainMenu", "click Exit");
        Assert.True(Engine.Quit);
    }

    [Theory]
    [InlineData("MenuScene")]
    [InlineData("GameOver")]
    [InlineData("CharaterSelector")]
    [InlineData("Store")]
    [InlineData("Stats")]
    [InlineData("Objectives")]
    [InlineData("IAP")]
    public void AnExpiredClockRefillsTwoLives(string scene)
    {
        StartClock(2);
        Run("pref HasPlayed 1", "pref TotalCoins 0", "load " + scene, "wait 1");
        Assert.Equal(0, Pref("Chances"));
        Run("wait 2");
        Assert.Equal(2, Pref("Chances"));
    }

    [Theory]
    [InlineData("MenuScene", "Play")]
    [InlineData("CharaterSelector", "confirm")]
    public void ARunningClockSendsPlayToGameOver(string scene, string play)
    {
        StartClock(30);
        // After the 1.5-second wait the saved clock reads 29 and the GameOver text reads 28s.
        Run("pref HasPlayed 1", "load " + scene, "wait 1.5", "click " + play);
        Assert.Equal("GameOver", Engine.Scene);
        Assert.Equal(29, Pref("ReplayTimer"));
        Assert.Equal("28s", Text("TimerText"));
    }
}
