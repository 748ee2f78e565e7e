/*
 * Runs the game's screens and world. It switches HUD panels between the start, play, pause, shop,
 * options, info, rating and game-over states, and runs a repeating coroutine that adds big
 * asteroids up to a target count. It also spawns split fragments and pickups when asked, and its
 * public button-down and button-up methods set input flags. A round goes from StartGame through
 * ship creation, then RecreateShip after each loss, then ShowGameOverScreen back to
 * ShowStartScreen. Time.timeScale is shared state: the shop and pause set it to 0, and their close
 * methods or ExitToMainScreen set it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Found once in Awake; its bottomLeft and topRight corners are used to place new big asteroids
    /// just off screen.
    /// </summary>
    private CameraBounds cameraBounds;       
    [SerializeField]
    private GameObject bigAsteroid;
    [SerializeField]
    private GameObject middleAsteroid;
    [SerializeField]
    private GameObject smallAsteroid;
    [SerializeField]
    private GameObject ship;
    [SerializeField]
    private GameObject gamePlayHUD;
    [SerializeField]
    private GameObject startScreenHUD;
    [SerializeField]
    private GameObject gameOverHUD;
    [SerializeField]
    private GameObject optionsHUD;
    [SerializeField]
    private GameObject infoHUD;
    [SerializeField]
    private GameObject ratingHUD;
    [SerializeField]
    private GameObject pausedHUD; 
    [SerializeField]
    private GameObject pausedButton;
    /// <summary>
    /// Effect placed over each asteroid cleared at round start and destroyed after 1.5 seconds.
    /// </summary>
    [SerializeField]
    private GameObject bigAsteroidDestruction;
    [SerializeField]
    private GameObject shopWindow;
    [SerializeField]
    private GameObject shopButton;
    [SerializeField]
    private GameObject closeShopButton;
    /// <summary>
    /// One entry is picked at random for each new big asteroid, so SpawnBigAsteroid needs at least
    /// one prefab here.
    /// </summary>
    [SerializeField]
    private GameObject[] bigAsteroids;
    [SerializeField]
    private GameObject[] middleAsteroids;
    [SerializeField]
    private GameObject[] smallAsteroids;

    private float speed; 

    [SerializeField]
    private int rewardCountLimit = 10;
    [SerializeField]
    private GameObject coinReward;
    [SerializeField]
    private GameObject missileReward;
    
    /// <summary>
    /// Angle in degrees of the direction from a new big asteroid's spawn point to its target, set
    /// in SpawnBigAsteroid.
    /// </summary>
    private float rot_z;

    /// <summary>
    /// Each input flag is set true by its button-down method and false by its button-up method;
    /// RecreateShip clears all four.
    /// </summary>
    public bool IsTurningLeft { get; set; }
    public bool IsTurningRight { get; set; }
    public bool IsMovingForward { get; set; }
    public bool CanFire { get; set; }

    private string lang;
    private Admob admob;
    /// <summary>
    /// Handle to the endless spawning loop, kept so that RestartBigAsteroidSpawning can stop it
    /// before starting another.
    /// </summary>
    private Coroutine bigAsteroidSpawning;
    /// <summary>
    /// Handle to the pending respawn, kept so that ExitToMainScreen can cancel it.
    /// </summary>
    private Coroutine shipRecreating;

    private void Awake()
    {
        lang = LanguageDetect.GetLanguage();
        cameraBounds = FindObjectOfType<CameraBounds>();
        // Writes default music and sound settings on first launch, before any screen reads them.
        PlayerPrefsManager.SetupPreferences();
        admob = FindObjectOfType<Admob>();
    }

    private void Start()
    {
        FloatingTextController.Initialize();
        ShowStartScreen();
    }

    /// <summary>
    /// While rating is not done, every showing of the start screen adds one to a stored counter,
    /// and from 10 on the rating prompt is shown in place of the start screen.
    /// </summary>
    private void ShowStartScreen()
    {
        if(PlayerPrefsManager.GetRatingDone() != 1)
        {
            PlayerPrefsManager.IncrementRatingCount();
            if(PlayerPrefsManager.GetRatingCount() >= 10)
            {
                ratingHUD.gameObject.SetActive(true);
                startScreenHUD.gameObject.SetActive(false);
            }
            else
            {
                ratingHUD.gameObject.SetActive(false);
                startScreenHUD.gameObject.SetActive(true);
            }                        
        }
        else
        {            
            startScreenHUD.gameObject.SetActive(true);
        }        
        gameOverHUD.gameObject.SetActive(false);
        gamePlayHUD.gameObject.SetActive(false);
        optionsHUD.gameObject.SetActive(false);
        infoHUD.gameObject.SetActive(false);        
        shopWindow.gameObject.SetActive(false);
        shopButton.gameObject.SetActive(true);
        closeShopButton.gameObject.SetActive(false);
        pausedHUD.gameObject.SetActive(false);
        // The spawner is restarted here, so asteroids keep drifting behind the start screen.
        RestartBigAsteroidSpawning();
    }

    public void ShowGameOverScreen()
    {
        StartCoroutine(ShowGameOverScreenIE());
    }

    /// <summary>
    /// Shows the game-over panel for 3 seconds of scaled time, then an interstitial ad through
    /// admob, then the start screen.
    /// </summary>
    private IEnumerator ShowGameOverScreenIE()
    {
        gameOverHUD.gameObject.SetActive(true);
        gamePlayHUD.gameObject.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        admob.ShowInterstitial();
        ShowStartScreen();
    }

    public void StartGame()
    {
        StartCoroutine(StartGameIE());
    }
    
    /// <summary>
    /// Clears the background field first: each asteroid is swapped for a destruction effect and
    /// rewards are removed, and play starts after a 1 second pause.
    /// </summary>
    private IEnumerator StartGameIE()
    {
        startScreenHUD.gameObject.SetActive(false);
        Asteroid[] asteroids = FindObjectsOfType<Asteroid>();
        foreach (var item in asteroids)
        {
            GameObject effect = Instantiate(bigAsteroidDestruction, item.transform.position, item.transform.rotation);
            Destroy(effect, 1.5f);
            Destroy(item.gameObject);
        }
        DestroyAllRewards();
        yield return new WaitForSeconds(1.0f);
        gamePlayHUD.gameObject.SetActive(true);
        // The spawner is restarted after GameManager.StartGame, and its first count check runs at
        // once against whatever GetBigAsteroidCount then returns.
        GameManager.Instance.StartGame();
        RestartBigAsteroidSpawning();
        CreateShip();
    }

    /// <summary>
    /// Clearing the input flags stops a held button from steering or firing the next ship.
    /// </summary>
    public void RecreateShip()
    {        
        IsMovingForward = false;
        IsTurningRight = IsTurningLeft = false;
        CanFire = false;
        shipRecreating = StartCoroutine(RecreateShipIE());
    }

    /// <summary>
    /// Waits 2 seconds, resets shield power through GameManager, then places a new ship.
    /// </summary>
    private IEnumerator RecreateShipIE()
    {        
        yield return new WaitForSeconds(2.0f);
        GameManager.Instance.SetShieldPower();
        CreateShip();
    }

    private void CreateShip()
    {
        // Ships start at the world origin with no rotation.
        Instantiate(ship, Vector2.zero, Quaternion.identity);                
    }

    private void RestartBigAsteroidSpawning()
    {
        // The loop never ends, so the one already running is stopped before another starts.
        if (bigAsteroidSpawning != null)
        {
            StopCoroutine(bigAsteroidSpawning);
        }
        bigAsteroidSpawning = StartCoroutine(CheckBigAsteroidCount());
    }

    /// <summary>
    /// Checks once at once and then every 2 seconds, adding at most one big asteroid per check.
    /// Example: with a target of 4 and 1 present, new ones appear at 0, 2 and 4 seconds.
    /// </summary>
    private IEnumerator CheckBigAsteroidCount()
    {
        while (true)
        {
            BigAsteroid[] bigAsteroidsInScene = FindObjectsOfType<BigAsteroid>();
            if (bigAsteroidsInScene.Length < GameManager.Instance.GetBigAsteroidCount())
            {                
                SpawnBigAsteroid();
            }         
            yield return new WaitForSeconds(2.0f);
        }
    }

    private void SpawnBigAsteroid()
    {
        Vector3 pos;
        // Integer Range excludes the upper bound, so rand is 0 or 1. Half the asteroids enter
        // above the top edge and half beyond the right edge.
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            // Moving the point out by the collider radius keeps the asteroid fully off screen when
            // it appears.
            pos = new Vector3(Random.Range(cameraBounds.bottomLeft.x, cameraBounds.topRight.x), cameraBounds.topRight.y + bigAsteroid.GetComponent<CircleCollider2D>().radius, 0f);        
        }
        else
        {
            pos = new Vector3(cameraBounds.topRight.x + bigAsteroid.GetComponent<CircleCollider2D>().radius, Random.Range(cameraBounds.bottomLeft.y, cameraBounds.topRight.y), 0f);
        }

        this.speed = Random.Range(0.5f, 2.0f);

        Ship cs = FindObjectOfType<Ship>();

        // Aims at the current ship, or at the origin where ships spawn if none exists.
        if (cs)
        {            
            var target = cs.transform.position - pos;
            target.Normalize();
            rot_z = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
        }
        else
        {            
            var target = Vector3.zero - pos;
            target.Normalize();
            rot_z = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
        }

        // Atan2 measures from the +x axis while a sprite's up is +y, so 90 degrees is subtracted
        // to point up along the path. Example: a target straight below gives -90, and a z rotation
        // of -180 turns up to face down.
        Instantiate(bigAsteroids[UnityEngine.Random.Range(0, bigAsteroids.Length)], pos, Quaternion.Euler(0.0f, 0.0f, rot_z - 90f));
    }

    public void SpawnMiddleAsteroids(Vector2 position)
    {
        // Integer Range gives 0 to 359. The second fragment is turned 180 degrees from the first,
        // so the two head off in opposite directions, for example 30 and -150.
        float angle = UnityEngine.Random.Range(0, 360);
        float oppositeAngle = angle - 180f;
        Instantiate(middleAsteroid, position, Quaternion.Euler(0.0f, 0.0f, angle));
        Instantiate(middleAsteroid, position, Quaternion.Euler(0.0f, 0.0f, oppositeAngle));
    }

    /// <summary>
    /// Same split as SpawnMiddleAsteroids, using the small prefab.
    /// </summary>
    public void SpawnSmallAsteroids(Vector2 position)
    {
        float angle = UnityEngine.Random.Range(0, 360);
        float oppositeAngle = angle - 180f;
        Instantiate(smallAsteroid, position, Quaternion.Euler(0.0f, 0.0f, angle));
        Instantiate(smallAsteroid, position, Quaternion.Euler(0.0f, 0.0f, oppositeAngle));
    }

    /// <summary>
    /// One draw in [0, 1] decides the drop: below 0.05 gives a missile (about 5 percent), above 0.5
    /// gives coins (about 50 percent), and anything in between drops nothing. Each pickup is
    /// destroyed after 60 seconds if it is not collected.
    /// </summary>
    public void Reward(Transform transform)
    {
        RewardCount[] rewards = FindObjectsOfType<RewardCount>();
        if (rewards.Length >= rewardCountLimit)
        {
            return;
        }        

        float rand = UnityEngine.Random.Range(0f, 1f);
        if (rand < 0.05f)
        {
            GameObject missile = Instantiate(missileReward, transform.position, missileReward.transform.rotation);
            Destroy(missile, 60.0f);
        }
        else if (rand > 0.5f)
        {
            GameObject coins = Instantiate(coinReward, transform.position, coinReward.transform.rotation);
            Destroy(coins, 60.0f);
        }
    }
    
    /// <summary>
    /// Setting timeScale to 0 freezes physics and scaled-time coroutines until CloseShopWindow sets
    /// it back to 1.
    /// </summary>
    public void ShowShopWindow()
    {
        shopWindow.gameObject.SetActive(true);
        shopButton.gameObject.SetActive(false);
        closeShopButton.gameObject.SetActive(true);
        Time.timeScale = 0f;
    }

    public void CloseShopWindow()
    {        
        shopWindow.gameObject.SetActive(false);
        shopButton.gameObject.SetActive(true);
        closeShopButton.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// The cost is looked up at the level before the upgrade. A ship at level 2 is charged
    /// GetEngineCost(2) and then becomes level 3.
    /// </summary>
    public void UpgradeEngine()
    {
        PlayerPrefsManager.RemoveCoins(GameManager.Instance.GetEngineCost(PlayerPrefsManager.GetEngineLevel()));
        PlayerPrefsManager.UpgradeEngine();
        // With no ship in the scene, the next ship reads the new level in its Start.
        Ship s = FindObjectOfType<Ship>();
        if (s)
        {
            s.UpdateEnginePowerAfterUpgrade();
        }
    }

    public void UpgradeShield()
    {
        // Same order as the engine upgrade: charge at the current level, then raise it.
        PlayerPrefsManager.RemoveCoins(GameManager.Instance.GetShieldCost(PlayerPrefsManager.GetShieldLevel()));
        PlayerPrefsManager.UpgradeShield();
        Ship s = FindObjectOfType<Ship>();
        if (s)
        {
            s.UpdateEnginePowerAfterUpgrade();
        }
        GameManager.Instance.SetShieldPower();
    }

    public void UpgradeFirepower()
    {
        // Also charged at the current level before the level rises.
        PlayerPrefsManager.RemoveCoins(GameManager.Instance.GetFirepowerCost(PlayerPrefsManager.GetFirePowerLevel()));
        PlayerPrefsManager.UpgradeFirepower();        
    }

    public void UpgradeFirerate()
    {
        PlayerPrefsManager.RemoveCoins(GameManager.Instance.GetFirerateCost(PlayerPrefsManager.GetFirerateLevel()));
        PlayerPrefsManager.UpgradeFirerate();
    }

    public void LeftButtonDown()
    {
        IsTurningLeft = true;
    }

    public void LeftButtonUp()
    {
        IsTurningLeft = false;
    }

    public void RightButtonDown()
    {
        IsTurningRight = true;
    }

    public void RightButtonUp()
    {
        IsTurningRight = false;
    }

    public void UpButtonDown()
    {
        IsMovingForward = true;
    }

    public void UpButtonUp()
    {
        IsMovingForward = false;
    }

    public void FireButtonDown()
    {
        CanFire = true;
    }

    public void FireButtonUp()
    {
        CanFire = false;
    }

    /// <summary>
    /// The options and info panels each replace the start screen and are closed by their matching
    /// Close method.
    /// </summary>
    public void ShowOptionsHUD()
    {
        startScreenHUD.gameObject.SetActive(false);
        optionsHUD.gameObject.SetActive(true);
    }

    public void CloseOptionsHUD()
    {
        startScreenHUD.gameObject.SetActive(true);
        optionsHUD.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds a plain-text ACTION_SEND intent through the Android Java bridge, wraps it in a system
    /// chooser titled Share, and starts it from Unity's current activity; the message language
    /// follows LanguageDetect.
    /// </summary>
    public void ShareButton()
    {
        string lang = LanguageDetect.GetLanguage();
        string text;        
        if (lang == "pl")
        {
            text = "Polecam Ci tę grę Asteroid Space Shooter 2017 na Androida:\n" + "https://play.google.com/store/apps/details?id=pl.welvovel.asteroids";
        }
        else
        {
            text = "I recommend you Asteroid Space Shooter 2017 game for Android:\n" + "https://play.google.com/store/apps/details?id=pl.welvovel.asteroids";
        }
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
        currentActivity.Call("startActivity", jChooser);
    }

    /// <summary>
    /// Marks rating done, which stops ShowStartScreen from counting or prompting again.
    /// </summary>
    public void SetRatingDone()
    {
        PlayerPrefsManager.SetRatingDone();
        ratingHUD.gameObject.SetActive(false);
        startScreenHUD.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the count to 1 instead of 0. The next start screen raises it to 2, so the ninth one
    /// after this reaches 10 and brings the prompt back.
    /// </summary>
    public void RatingNotNow()
    {
        PlayerPrefsManager.ResetRatingCount();
        ratingHUD.gameObject.SetActive(false);
        startScreenHUD.gameObject.SetActive(true);
    }

    public void RateApp()
    {
        // Rating is marked done before the store page opens, so the prompt stays off even if the
        // app is left.
        SetRatingDone();
        Application.OpenURL("https://play.google.com/store/apps/details?id=pl.welvovel.asteroids");
    }

    public void ShowInfoHUD()
    {
        startScreenHUD.gameObject.SetActive(false);
        infoHUD.gameObject.SetActive(true);
    }

    public void CloseInfoHUD()
    {
        startScreenHUD.gameObject.SetActive(true);
        infoHUD.gameObject.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Pausing uses the same timeScale freeze as the shop and replaces the pause button with the
    /// paused panel.
    /// </summary>
    public void ShowPaused()
    {
        Time.timeScale = 0f;
        pausedHUD.gameObject.SetActive(true);
        pausedButton.gameObject.SetActive(false);
    }

    public void ClosePaused()
    {
        Time.timeScale = 1f;
        pausedHUD.gameObject.SetActive(false);
        pausedButton.gameObject.SetActive(true);
    }

    public void ExitToMainScreen()
    {
        // Time scale is put back first because pause or the shop may have left it at 0.
        Time.timeScale = 1f;
        DestroyAllAsteroids();
        DestroyAllRewards();
        // During the respawn delay no ship exists, and the pending respawn is stopped.
        Ship s = FindObjectOfType<Ship>();
        if (s)
        {
            Destroy(s.gameObject);
        }
        if (shipRecreating != null)
        {
            StopCoroutine(shipRecreating);
        }
        pausedButton.gameObject.SetActive(true);
        pausedHUD.gameObject.SetActive(false);
        // The spawning loop is not stopped here, so big asteroids keep filling the start screen
        // background.
        gamePlayHUD.gameObject.SetActive(false);
        startScreenHUD.gameObject.SetActive(true);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the found objects stay in the scene until
    /// then.
    /// </summary>
    private void DestroyAllAsteroids()
    {
        Asteroid[] asteroids = FindObjectsOfType<Asteroid>();
        foreach (var item in asteroids)
        {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Removes every pickup that carries RewardCount, the same marker Reward counts.
    /// </summary>
    private void DestroyAllRewards()
    {
        RewardCount[] rewards = FindObjectsOfType<RewardCount>();
        foreach (var item in rewards)
        {
            Destroy(item.gameObject);
        }
    }
}
