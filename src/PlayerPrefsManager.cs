/*
 * Static wrappers over Unity PlayerPrefs for settings, progress and the rating prompt, each stored
 * under a fixed key. Reads call GetInt or GetFloat with no default, so a missing key gives 0, and
 * every level, coin total and counter starts at 0 until it is written. Upgrades and coin changes
 * read the stored value, adjust it and write it back.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
    const string SOUND_KEY = "sound";
    const string MUSIC_KEY = "music";
    const string HIGHSCORE_KEY = "highscore";
    const string COINS_KEY = "coins";
    const string RATING_DONE_KEY = "rating_done";
    const string RATING_COUNT_KEY = "rating_count";
    const string SHIELD_KEY = "shield";
    const string ENGINE_LEVEL_KEY = "engine";
    const string FIRERATE_LEVEL_KEY = "firerate";
    const string FIREPOWER_LEVEL_KEY = "firepower";
    const string SETUP_DONE_KEY = "setup_done";
    const string MISSILE_INFO_KEY = "missile_info";

    private static int GetSetupDone()
    {
        return PlayerPrefs.GetInt(SETUP_DONE_KEY);
    }

    /// <summary>
    /// The body runs once per install: the flag is written last, and later calls return at once.
    /// The defaults are a music volume of 0.2 and sound on.
    /// </summary>
    public static void SetupPreferences()
    {
        if (GetSetupDone() == 1)
        {
            return;
        }
        SetMusicState(0.2f);
        SetSoundState(1);
        PlayerPrefs.SetInt(SETUP_DONE_KEY, 1);
    }

    /// <summary>
    /// Zeroes the upgrades, coins, highscore, the rating-done flag and missile info. Sound, music,
    /// the rating counter and the setup flag are left as they are.
    /// </summary>
    public static void ResetShip()
    {
        PlayerPrefs.SetInt(ENGINE_LEVEL_KEY, 0);
        PlayerPrefs.SetInt(FIRERATE_LEVEL_KEY, 0);
        PlayerPrefs.SetInt(FIREPOWER_LEVEL_KEY, 0);
        PlayerPrefs.SetInt(SHIELD_KEY, 0);
        PlayerPrefs.SetInt(COINS_KEY, 0);
        PlayerPrefs.SetInt(HIGHSCORE_KEY, 0);
        PlayerPrefs.SetInt(RATING_DONE_KEY, 0);
        PlayerPrefs.SetInt(MISSILE_INFO_KEY, 0);
    }

    public static int GetMissileInfo()
    {
        return PlayerPrefs.GetInt(MISSILE_INFO_KEY);
    }

    /// <summary>
    /// Set to 1 here, and back to 0 only by ResetShip.
    /// </summary>
    public static void SetMissileInfo()
    {
        PlayerPrefs.SetInt(MISSILE_INFO_KEY, 1);
    }

    public static int GetEngineLevel()
    {
        return PlayerPrefs.GetInt(ENGINE_LEVEL_KEY);
    }

    public static void UpgradeEngine()
    {
        var engineLevel = GetEngineLevel();
        engineLevel++;
        PlayerPrefs.SetInt(ENGINE_LEVEL_KEY, engineLevel);
    }

    public static int GetFirerateLevel()
    {
        return PlayerPrefs.GetInt(FIRERATE_LEVEL_KEY);
    }

    public static void UpgradeFirerate()
    {
        var firerateLevel = GetFirerateLevel();
        firerateLevel++;
        PlayerPrefs.SetInt(FIRERATE_LEVEL_KEY, firerateLevel);
    }

    public static int GetFirePowerLevel()
    {
        return PlayerPrefs.GetInt(FIREPOWER_LEVEL_KEY);
    }

    public static void UpgradeFirepower()
    {
        var firepowerLevel = GetFirePowerLevel();
        firepowerLevel++;
        PlayerPrefs.SetInt(FIREPOWER_LEVEL_KEY, firepowerLevel);
    }

    public static int GetShieldLevel()
    {
        return PlayerPrefs.GetInt(SHIELD_KEY);
    }

    public static void UpgradeShield()
    {
        var shieldLevel = GetShieldLevel();
        shieldLevel++;
        PlayerPrefs.SetInt(SHIELD_KEY, shieldLevel);
    }

    public static void AddCoins(int count)
    {
        int coins = PlayerPrefs.GetInt(COINS_KEY);
        coins += count;
        PlayerPrefs.SetInt(COINS_KEY, coins);
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt(COINS_KEY);
    }

    /// <summary>
    /// The difference is stored as is: 20 coins minus a cost of 30 leaves -10.
    /// </summary>
    public static void RemoveCoins(int coins)
    {
        int playerCoins = GetCoins();
        int subtractionCoins = playerCoins - coins;
        PlayerPrefs.SetInt(COINS_KEY, subtractionCoins);
    }

    public static void IncrementRatingCount()
    {
        int counter = PlayerPrefs.GetInt(RATING_COUNT_KEY);
        counter++;
        PlayerPrefs.SetInt(RATING_COUNT_KEY, counter);
        Debug.Log(GetRatingCount());
    }

    public static int GetRatingCount()
    {
        return PlayerPrefs.GetInt(RATING_COUNT_KEY);
    }

    /// <summary>
    /// Sets 1 instead of 0, so the count restarts as if one showing had already passed.
    /// </summary>
    public static void ResetRatingCount()
    {
        PlayerPrefs.SetInt(RATING_COUNT_KEY, 1);
    }

    public static void SetRatingDone()
    {
        PlayerPrefs.SetInt(RATING_DONE_KEY, 1);
    }

    public static int GetRatingDone()
    {
        return PlayerPrefs.GetInt(RATING_DONE_KEY);
    }

    public static void SetMusicState(float state)
    {
        PlayerPrefs.SetFloat(MUSIC_KEY, state);
    }

    /// <summary>
    /// MusicManager applies this value directly as the music volume.
    /// </summary>
    public static float GetMusicState()
    {
        return PlayerPrefs.GetFloat(MUSIC_KEY);
    }

    public static void SetSoundState(int state)
    {
        PlayerPrefs.SetInt(SOUND_KEY, state);
    }

    /// <summary>
    /// Callers treat any value above 0 as sound on.
    /// </summary>
    public static int GetSoundState()
    {
        return PlayerPrefs.GetInt(SOUND_KEY);
    }

    public static void SetHighscore(int score)
    {
        PlayerPrefs.SetInt(HIGHSCORE_KEY, score);
    }

    public static int GetHighscore()
    {
        return PlayerPrefs.GetInt(HIGHSCORE_KEY);
    }
}
