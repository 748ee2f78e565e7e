/*
 * Holds run state (points, lives, shield power and missiles) in a lazily created singleton that is
 * not a MonoBehaviour, so it sits in a static field apart from any scene. It also maps upgrade
 * levels to costs and strengths. StartGame resets the run from the saved shield level, and each
 * lookup table returns zero for any level it does not list.
 */
using UnityEngine;

public class GameManager 
{
    private static GameManager _instance;

    private LevelManager levelManager;

    private GameManager() { }

    public static GameManager Instance
    {
        get 
        {
            // The instance is created on first access, and the private constructor blocks any
            // other instance.
            if (_instance == null)
                _instance = new GameManager();

            return _instance;
        }
    }
    public int Points { get; private set; } 
    public int Lives { get; private set; }
    /// <summary>
    /// ShieldPower alone has a public setter; SetShieldPower and StartGame reset it from the saved
    /// shield level.
    /// </summary>
    public float ShieldPower { get; set; }
    public int Missiles { get; private set; }

    public void StartGame()
    {
        // A new run starts with 3 lives, no points, no missiles and the shield strength for the
        // saved shield level; for example, level 2 gives 14.
        Lives = 3;
        Points = 0;
        ShieldPower = GetShieldPower(PlayerPrefsManager.GetShieldLevel());
        Missiles = 0;
    }
    public void SetShieldPower()
    {
        ShieldPower = GetShieldPower(PlayerPrefsManager.GetShieldLevel());
    }
    public void ResetPoints(int points)
    {
        Points = points;
    }
    public void ResetLives(int lives)
    {
        Lives = lives;
    }

    public void AddPoints(int pointsToAdd)
    {
        Points += pointsToAdd;
    }

    public void RemoveLive ()
    {
        Lives--;
    }

    public void AddLife()
    {
        Lives++;
    }

    public void AddMissile()
    {
        Missiles++;
    }
    public void RemoveMissile()
    {
        Missiles--;
    }
    public int GetBigAsteroidCount()
    {
        // Sums the four saved upgrade levels and picks the count by threshold. Engine 2 +
        // firepower 1 + firerate 3 + shield 2 = 8 gives 4, while a total of 3 gives 2.
        int totalLevel = PlayerPrefsManager.GetEngineLevel() + PlayerPrefsManager.GetFirePowerLevel() + PlayerPrefsManager.GetFirerateLevel() + PlayerPrefsManager.GetShieldLevel();
        if(totalLevel >= 12)
        {
            return 5;
        }
        else if (totalLevel >= 8)
        {
            return 4;
        }
        else if (totalLevel >= 4)
        {
            return 3;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// Engine costs double from 20 at level 0 to 640 at level 5. Level 6 and any other level,
    /// including negatives, cost 0.
    /// </summary>
    public int GetEngineCost(int level)
    {
        switch(level)
        {
            case 0:
                return 20;
            case 1:
                return 40;           
            case 2:
                return 80;           
            case 3:
                return 160;          
            case 4:
                return 320;         
            case 5:
                return 640;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Engine power runs from 1.0 at level 0 to 3.0 at level 6, in steps of 0.3 or 0.4.
    /// </summary>
    public float GetEnginePower(int level)
    {
        switch (level)
        {
            case 0:
                return 1.0f;
            case 1:
                return 1.3f;
            case 2:
                return 1.6f;
            case 3:
                return 2.0f;
            case 4:
                return 2.3f;
            case 5:
                return 2.6f;
            case 6:
                return 3.0f;
            default:
                return 0.0f;
        }
    }

    /// <summary>
    /// Uses the same doubling table as the engine cost: 20 to 640 for levels 0 to 5.
    /// </summary>
    public int GetShieldCost(int level)
    {
        switch (level)
        {
            case 0:
                return 20;
            case 1:
                return 40;
            case 2:
                return 80;
            case 3:
                return 160;
            case 4:
                return 320;
            case 5:
                return 640;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns an int that is stored in the float ShieldPower; levels 0 to 6 give 10 to 22 in steps
    /// of 2.
    /// </summary>
    public int GetShieldPower(int level)
    {
        switch (level)
        {
            case 0:
                return 10;
            case 1:
                return 12;
            case 2:
                return 14;
            case 3:
                return 16;
            case 4:
                return 18;
            case 5:
                return 20;
            case 6:
                return 22;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Only levels 0 to 2 have a firepower cost (40, 80, 160); higher levels return 0.
    /// </summary>
    public int GetFirepowerCost(int level)
    {
        switch (level)
        {
            case 0:
                return 40;
            case 1:
                return 80;
            case 2:
                return 160;
            default:
                return 0;
        }
    }

    public int GetFirerateCost(int level)
    {
        switch (level)
        {
            case 0:
                return 20;
            case 1:
                return 40;
            case 2:
                return 80;
            case 3:
                return 160;
            case 4:
                return 320;
            case 5:
                return 640;
            default:
                return 0;
        }
    }

    /// <summary>
    /// The returned time falls by 0.05 per level, from 0.5 at level 0 to 0.2 at level 6; unlisted
    /// levels give 0.
    /// </summary>
    public float GetFirerateTime(int level)
    {
        switch (level)
        {
            case 0:
                return 0.5f;
            case 1:
                return 0.45f;
            case 2:
                return 0.4f;
            case 3:
                return 0.35f;
            case 4:
                return 0.3f;
            case 5:
                return 0.25f;
            case 6:
                return 0.2f;
            default:
                return 0;
        }
    }
}
