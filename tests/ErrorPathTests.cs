using System;
using UnityEngine;
using Xunit;
using static System.FormattableString;

/// <summary>The error paths and limits that the jobs rest on.</summary>
public class ErrorPathTests : Play
{
    [Fact]
    public void TapWithNoMissilesFiresNothing()
    {
        StartRound();
        GameObject rock = Put(Scene.BigAsteroid, 4f, 3f);
        // The tap is aimed at the rock's own position, so the only thing missing for a launch is a
        // missile.
        Do("wait 0.02", Invariant($"tap {rock.transform.position.x} {rock.transform.position.y}"));
        Assert.Empty(All<Missile>());
        Assert.Equal(0, GameManager.Instance.Missiles);
    }

    [Fact]
    public void BuyButtonsAreOffWhenCoinsFallShortOrTheLevelIsAtItsTop()
    {
        Prefs("coins=30", "firerate=6");
        Load();
        string shop = Do("click shop", "show");
        // The trailing newline makes this match only a line that ends right after BUY, that is, an
        // engine button that is on.
        Assert.Contains("button engine \"BUY\"\n", shop);
        Assert.Contains("button firepower \"BUY\" (disabled)", shop);
        Assert.Contains("text \"MAX\"", shop);
        Assert.Contains("button firerate \"BUY\" (disabled)", shop);
        // A click on a button that is off is reported, and the coins stay at 30.
        Assert.Contains("button firerate is not enabled", Do("click firerate"));
        Assert.Equal(30, PlayerPrefsManager.GetCoins());
    }

    [Fact]
    public void UnreadableLanguageGivesEnglish()
    {
        // With LANG unset, the language reads as Error and the menu labels fall back to English.
        Environment.SetEnvironmentVariable("LANG", null);
        Load();
        Assert.Equal("Error", LanguageDetect.GetLanguage());
        Assert.Contains("button options \"Options\"", Scene.Show());
    }

    [Fact]
    public void HitWithinTheGraceLeavesTheShieldWhole()
    {
        StartRound();
        GameObject rock = Put(Scene.BigAsteroid, 0f, 0f);
        Do("wait 0.04");
        // The rock is gone within 0.04 s of the round starting, yet the shield is still the full
        // 10 and is drawn.
        Assert.False(rock);
        Assert.Equal(10f, GameManager.Instance.ShieldPower);
        Assert.Contains(", shield", Scene.Show());
    }

    [Fact]
    public void DropsVanishAfterAMinuteAndStopAtTheLimit()
    {
        Load();
        Transform at = All<BigAsteroid>()[0].transform;
        // A reward does not always drop, so up to 100 tries are made until the first drop appears.
        for (int i = 0; i < 100 && All<RewardCount>().Length == 0; i++)
            Scene.Level.Reward(at);
        Assert.Single(All<RewardCount>());
        Do("wait 60.1");
        Assert.Empty(All<RewardCount>());
        // Ten coins placed by hand reach the cap, so 100 more rewards add none and the count stays
        // at 10.
        for (int i = 0; i < 10; i++)
            Put(Scene.Coins, 5f, 5f);
        for (int i = 0; i < 100; i++)
            Scene.Level.Reward(at);
        Assert.Equal(10, All<RewardCount>().Length);
    }
}
