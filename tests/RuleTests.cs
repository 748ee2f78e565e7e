/*
 * Checks GameManager's cost, power and wave-size tables and PlayerPrefsManager's saved values
 * directly, with no scene loaded. Each test gets the fresh state that Play's constructor sets up.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules the jobs rest on that need no scene: GameManager's tables and PlayerPrefsManager.</summary>
public class RuleTests : Play
{
    [Fact]
    public void TablesEndAtTheirLastLevelAndGiveZeroPastIt()
    {
        GameManager g = GameManager.Instance;
        // Engine, shield and fire-rate costs have six levels (0 to 5), so level 6 already gives 0.
        Assert.Equal(new[] { 20, 640, 0 }, new[] { g.GetEngineCost(0), g.GetEngineCost(5), g.GetEngineCost(6) });
        Assert.Equal(new[] { 20, 640, 0 }, new[] { g.GetShieldCost(0), g.GetShieldCost(5), g.GetShieldCost(6) });
        Assert.Equal(new[] { 20, 640, 0 }, new[] { g.GetFirerateCost(0), g.GetFirerateCost(5), g.GetFirerateCost(6) });
        Assert.Equal(new[] { 40, 160, 0 }, new[] { g.GetFirepowerCost(0), g.GetFirepowerCost(2), g.GetFirepowerCost(3) });
        // A negative level gives 0, just as a level past the end does.
        Assert.Equal(new[] { 1f, 3f, 0f, 0f }, new[] { g.GetEnginePower(0), g.GetEnginePower(6), g.GetEnginePower(7), g.GetEnginePower(-1) });
        Assert.Equal(new[] { 10, 22, 0 }, new[] { g.GetShieldPower(0), g.GetShieldPower(6), g.GetShieldPower(7) });
        Assert.Equal(new[] { 0.5f, 0.2f, 0f }, new[] { g.GetFirerateTime(0), g.GetFirerateTime(6), g.GetFirerateTime(7) });
    }

    [Fact]
    public void WaveSizeGrowsWithTheSummedLevels()
    {
        int[] sizes = new int[13];
        for (int total = 0; total <= 12; total++)
        {
            // Splits each total between the two levels; for example, total 5 gives engine=2 and
            // shield=3.
            Prefs("engine=" + total / 2, "shield=" + (total - total / 2));
            sizes[total] = GameManager.Instance.GetBigAsteroidCount();
        }
        // One more asteroid for every four summed levels: totals 0 to 3 give 2, and total 12 gives
        // 5.
        Assert.Equal(new[] { 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5 }, sizes);
    }

    [Fact]
    public void FirstLaunchDefaultsAreSavedOnce()
    {
        PlayerPrefsManager.SetupPreferences();
        Assert.Equal(0.2f, PlayerPrefsManager.GetMusicState());
        Assert.Equal(1, PlayerPrefsManager.GetSoundState());
        PlayerPrefsManager.SetMusicState(0.7f);
        PlayerPrefsManager.SetSoundState(0);
        // The second setup must keep the values already saved, not bring back the defaults.
        PlayerPrefsManager.SetupPreferences();
        Assert.Equal(0.7f, PlayerPrefsManager.GetMusicState());
        Assert.Equal(0, PlayerPrefsManager.GetSoundState());
    }

    [Fact]
    public void CoinsGoBelowZeroAndTheRatingCountResetsToOne()
    {
        PlayerPrefsManager.AddCoins(10);
        PlayerPrefsManager.RemoveCoins(25);
        Assert.Equal(-15, PlayerPrefsManager.GetCoins());
        PlayerPrefsManager.IncrementRatingCount();
        PlayerPrefsManager.IncrementRatingCount();
        // Resetting sets the count to 1, not 0.
        PlayerPrefsManager.ResetRatingCount();
        Assert.Equal(1, PlayerPrefsManager.GetRatingCount());
    }
}
