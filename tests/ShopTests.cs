/*
 * Checks buying in the character selector, the coin Store and the IAP screen, reading balances
 * back from PlayerPrefs. Items lists the pref key each of characters 1 to 8 comes with, so their
 * sum proves a purchase grants ten of one item and nothing else. The IAP test expects a purchase
 * to fail until UnityPurchasing.ApproveNextPurchase is called.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Index i holds the item of character i + 1, matching the theory data below.
    /// </summary>
    static readonly string[] Items = { "bluebullets", "bullets", "PumpkinSpell", "hammer", "wheel", "atoms", "spikes", "fire" };

    [Fact]
    public void BuysACharacterWithCoins()
    {
        // ToggleRight from the start shows the character priced at 400, which 500 coins can afford
        // but which is not owned, so Play is locked. Buying leaves 100 and sets bluebullets to 10,
        // three lives, key 1 and the selection.
        Run("pref TotalCoins 500", "pref HasPlayed 1", "load CharaterSelector", "click ToggleRight");
        Assert.Equal("400", Text("characterBuyText"));
        Assert.True(Interactable("BuyBT"));
        Assert.False(Interactable("PlayBT"));
        Run("click BuyCharacter");
        Assert.Equal("100", Text("TotalCoinstxt"));
        Assert.Equal(new[] { 10, 3, 1, 1 }, new[] { Pref("bluebullets"), Pref("Chances"), Pref("1"), Pref("CharacterSelected") });
        Assert.True(Interactable("PlayBT"));
        Run("click confirm");
        Assert.Equal("Levels", Engine.Scene);
    }

    [Fact]
    public void BrowsingWrapsBothWays()
    {
        // Left from the first character wraps to character8, and right from there returns to
        // character0.
        Run("load CharaterSelector", "click ToggleLeft");
        Assert.Equal("Dragon with 10 FireBalls", Text("characterNameText"));
        Assert.True(Obj("character8").activeSelf);
        Assert.False(Obj("character0").activeSelf);
        Run("click ToggleRight");
        Assert.Equal("RedBall", Text("characterNameText"));
        Assert.True(Obj("character0").activeSelf);
    }

    [Theory]
    [InlineData(1, "bluebullets")]
    [InlineData(2, "bullets")]
    [InlineData(3, "PumpkinSpell")]
    [InlineData(4, "hammer")]
    [InlineData(5, "wheel")]
    [InlineData(6, "atoms")]
    [InlineData(7, "spikes")]
    [InlineData(8, "fire")]
    public void ACharacterComesWithTenOfItsItemsAndThreeLives(int character, string item)
    {
        Run("pref TotalCoins 1000", "pref CharacterSelected " + character, "load CharaterSelector", "click BuyCharacter");
        Assert.Equal(10, Pref(item));
        Assert.Equal(10, Items.Sum(Pref));
        Assert.Equal(3, Pref("Chances"));
    }

    [Theory]
    [InlineData(1000, 1)]
    [InlineData(399, 0)]
    public void AnOwnedOrUnaffordableCharacterIsNotSold(int coins, int owned)
    {
        // Whether the character is already owned at 1000 coins or unowned at 399, below its 400
        // price, the buy button is locked and a click changes nothing.
        Run("pref TotalCoins " + coins, "pref 1 " + owned, "pref CharacterSelected 1", "load CharaterSelector");
        Assert.False(Interactable("BuyBT"));
        Run("click BuyCharacter");
        Assert.Equal(coins, Pref("TotalCoins"));
        Assert.Equal(0, Pref("bluebullets"));
    }

    [Fact]
    public void BuysAShieldInTheStore()
    {
        // A shield costs 100, so 350 leaves 250 and the count goes from 2 to 3. The purchased
        // panel hides after 1.5 seconds.
        Run("pref TotalCoins 350", "pref Shield 2", "load Store", "wait 0.1", "click ShieldBuy");
        Assert.Equal("250", Text("TotalCoinstxt"));
        Assert.Equal(3, Pref("Shield"));
        Assert.Equal("1 Shield Purchased", Text("ItemPurchasedtxt"));
        Assert.True(Obj("IPPanel").activeSelf);
        Run("wait 1.5");
        Assert.False(Obj("IPPanel").activeSelf);
    }

    [Theory]
    [InlineData("ShieldBuy", 100, "Shield", 1)]
    [InlineData("LifeBuy", 100, "Chances", 1)]
    [InlineData("L5Buy", 3000, "Level5", 1)]
    [InlineData("fireBuy", 300, "fire", 3)]
    public void AnExactBalanceBuys(string buy, int price, string item, int bought)
    {
        // Each price is paid with exactly that balance, leaving 0; fire comes three at a time.
        Run("pref TotalCoins " + price, "load Store", "click " + buy);
        Assert.Equal(0, Pref("TotalCoins"));
        Assert.Equal(bought, Pref(item));
    }

    [Theory]
    [InlineData("ShieldBuy", "Shield", 10, "Maximun Shields Reached")]
    [InlineData("LifeBuy", "Chances", 3, "Maximun Lives Reached")]
    [InlineData("hammerBuy", "hammer", 8, "Maximun Hammers Reached")]
    public void CapsStopPurchases(string buy, string item, int held, string message)
    {
        // At the cap (10 shields, 3 lives or 8 hammers) nothing is charged, and the MaxShield
        // panel shows the item's own message.
        Run("pref TotalCoins 5000", "pref " + item + " " + held, "load Store", "click " + buy);
        Assert.Equal(5000, Pref("TotalCoins"));
        Assert.Equal(held, Pref(item));
        Assert.Equal(message, Text("Itemtxt"));
        Assert.True(Obj("MaxShield").activeSelf);
    }

    [Fact]
    public void ALevelIsSoldOnlyOnce()
    {
        // An already unlocked Level3 blocks L3Buy. L4Buy charges 2500 once, and its second click
        // does nothing.
        Run("pref TotalCoins 5000", "pref Level3 1", "load Store");
        Assert.False(Interactable("Lvl3"));
        Assert.True(Interactable("Lvl4"));
        Run("click L3Buy", "click L4Buy", "click L4Buy");
        Assert.Equal(2500, Pref("TotalCoins"));
        Assert.False(Interactable("Lvl4"));
    }

    [Fact]
    public void TooFewCoinsShowTheNoCoinsPanel()
    {
        // 99 is one coin short of the 100 shield price.
        Run("pref TotalCoins 99", "load Store", "click ShieldBuy");
        Assert.True(Obj("NoCoins").activeSelf);
        Assert.Equal(0, Pref("Shield"));
        Run("click NoCoinsPanelClose");
        Assert.False(Obj("NoCoins").activeSelf);
    }

    [Fact]
    public void CoinPurchasesPayOnlyWhenBillingApproves()
    {
        // The first buy, made without approval, fails. The approved buys then add 250 and 500,
        // giving 750.
        Run("pref TotalCoins 0", "load IAP", "click Buy250Coins");
        Assert.Contains("OnPurchaseFailed", Log);
        Assert.Equal(0, Pref("TotalCoins"));
        UnityPurchasing.ApproveNextPurchase();
        Run("click Buy250Coins");
        Assert.Equal(250, Pref("TotalCoins"));
        UnityPurchasing.ApproveNextPurchase();
        Run("click Buy500Coins");
        Assert.Equal(750, Pref("TotalCoins"));
    }
}
