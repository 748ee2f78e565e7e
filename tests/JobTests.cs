/*
 * Plays each job through the helpers inherited from Play. Each test first stores preferences with
 * Prefs or sets LANG where needed. It then loads or starts a round, places objects with Put and
 * feeds Do text commands such as click, hold, release, slide, tap and wait. Waits advance game
 * time, so counts, positions and timings are checked at fixed moments. Results are read from the
 * scene listing of Scene.Show, from the lines the stubs write (returned by Do or kept in Said) and
 * from GameManager and PlayerPrefsManager.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

/// <summary>One test for each job of shared/JOBS.md, played through the example's scene and commands.</summary>
public class JobTests : Play
{
    [Fact]
    public void LaunchSavesDefaultsAndSpawnsTheWaveAimedAtTheOrigin()
    {
        Load();
        // On the first launch the default music volume of 0.2 is played and saved, and sound is
        // stored as on.
        Assert.Contains("music: music, volume 0.2, looped", Said);
        Assert.Equal(0.2f, PlayerPrefsManager.GetMusicState());
        Assert.Equal(1, PlayerPrefsManager.GetSoundState());
        Assert.Contains("text \"Highscore: 0\"", Scene.Show());
        BigAsteroid first = Assert.Single(All<BigAsteroid>());
        Vector3 p = first.transform.position;
        // The first asteroid starts beyond y 5.7 or x 9.6, outside the bounds checked at the end
        // of this test.
        Assert.True(p.y > 5.7f || p.x > 9.6f);
        // Up is a unit vector, so a cross product under 0.05 of the position's length puts the
        // heading within about 3 degrees of the line through the origin.
        Assert.True(Vector3.Cross(first.transform.up, p).magnitude < 0.05f * p.magnitude);
        Do("wait 2.1");
        Assert.Equal(2, All<BigAsteroid>().Length);
        // Twenty more seconds bring no third asteroid, and by then both lie inside the bounds.
        Do("wait 20");
        Assert.Equal(2, All<BigAsteroid>().Length);
        Assert.All(All<BigAsteroid>(), a => Assert.True(Math.Abs(a.transform.position.x) < 9.8f && Math.Abs(a.transform.position.y) < 5.9f));
    }

    [Fact]
    public void TenthVisitShowsTheRatingPromptUntilItIsRated()
    {
        // Nine visits are stored, so this load counts as the tenth.
        Prefs("rating_count=9");
        Load();
        Assert.Contains("text \"Rate game!\"", Scene.Show());
        Assert.DoesNotContain("button start", Scene.Show());
        Do("click sure");
        Assert.Contains(Said, s => s.StartsWith("open url: https://play.google.com/store/apps/details?id="));
        Assert.Contains("button start", Scene.Show());
        // A further load shows no prompt and leaves the count at 10.
        Load();
        Assert.Contains("button start", Scene.Show());
        Assert.Equal(10, PlayerPrefsManager.GetRatingCount());
    }

    [Fact]
    public void StartClearsTheAttractModeAndShowsTheHudAndShip()
    {
        Load();
        Put(Scene.Coins, 3f, 3f);
        // By 2.1 s the opening wave has two big asteroids, so start removes them and leaves one
        // explosion effect for each.
        Do("wait 2.1", "click start");
        Assert.Empty(All<Asteroid>());
        Assert.Empty(All<RewardCount>());
        Assert.Equal(2, Scene.Show().Split('\n').Count(l => l.StartsWith("asteroid effect")));
        // After 1.1 s the HUD shows score 0, three lives, a dim missile count of 0 and a full
        // shield of 10, and the ship sits at the origin at angle 0.
        Do("wait 1.1");
        string shown = Scene.Show();
        foreach (string line in new[] { "text \"SCORE: 0\"", "text \"x3\"", "text \"0x\" (dim)", "slider shield 10", "ship at (0.00, 0.00), angle 0" })
            Assert.Contains(line, shown);
        Do("wait 2");
        Assert.NotEmpty(All<BigAsteroid>());
    }

    [Fact]
    public void HeldButtonsTurnAndThrustTheShipWhichWraps()
    {
        Ship ship = StartRound();
        // Holding left turns counterclockwise, so eulerAngles.z grows from 0; the range of 5 to
        // 180 rules out a clockwise turn, which would read near 360.
        Do("hold left", "wait 0.5", "release left");
        float angle = ship.transform.eulerAngles.z;
        Assert.InRange(angle, 5f, 180f);
        Do("hold up", "wait 0.5");
        Assert.Contains(", flame", Scene.Show());
        // A cross product near zero means the ship moved along the line of its nose, and a length
        // over 0.05 means it moved at all.
        Assert.True(Vector3.Cross(ship.transform.position, ship.transform.up).magnitude < 0.1f && ship.transform.position.magnitude > 0.05f);
        Do("release up");
        Assert.DoesNotContain("flame", Scene.Show());
        ship.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // With no velocity, the only way to get past x -8.9 within 0.1 s is to wrap from the right
        // edge.
        ship.transform.position = new Vector3(9.4f, 0f);
        Do("wait 0.1");
        Assert.True(ship.transform.position.x < -8.9f);
    }

    [Fact]
    public void FireShootsAlongTheNoseAtTheFireRateWithTheFirepowerBullets()
    {
        StartRound();
        ClearAsteroids();
        Assert.Contains("sound: shot", Do("hold fire"));
        Assert.Single(All<Bullet>());
        PlayerPrefsManager.UpgradeFirepower();
        PlayerPrefsManager.UpgradeFirepower();
        PlayerPrefsManager.UpgradeFirepower();
        Do("wait 0.4");
        // There is no second volley 0.4 s after the first, but one comes by 0.5 s, so the fire
        // interval lies between the two.
        Assert.Single(All<Bullet>());
        Assert.Contains("sound: shot", Do("wait 0.1"));
        // At 10 units per second the first bullet is near y 5 after 0.5 s, so y under 2 counts
        // only the new volley, which has five bullets after three firepower upgrades.
        Assert.Equal(5, All<Bullet>().Count(b => b.transform.position.y < 2f));
        Assert.All(All<Bullet>(), b => Assert.Equal(10f, b.GetComponent<Rigidbody2D>().velocity.y, 3));
        // Once fire is released, no bullet outlasts the next 0.6 s.
        Do("release fire", "wait 0.6");
        Assert.Empty(All<Bullet>());
    }

    [Fact]
    public void BulletSplitsBigAsteroidsAndSmallOnesAreGone()
    {
        StartRound();
        // At 10 units per second a bullet reaches y 2.5 in about 0.25 s, inside the 0.3 s the
        // button is held.
        GameObject big = Put(Scene.BigAsteroid, 0f, 2.5f);
        string said = Do("hold fire", "wait 0.3", "release fire");
        Assert.False(big);
        Assert.Contains("sound: big asteroid explosion", said);
        Assert.Equal(2, All<MiddleAsteroid>().Length);
        // A big asteroid is worth 20 points, and the HUD shows them at once.
        Assert.Equal(20, GameManager.Instance.Points);
        Assert.Contains("text \"20\"", Scene.Show());
        Assert.Contains("asteroid effect at", Scene.Show());
        MiddleAsteroid middle = All<MiddleAsteroid>()[0];
        // Destroying a middle asteroid gives two small ones after a short wait.
        middle.DestroyAsteroid(middle.gameObject);
        Do("wait 0.02");
        Assert.Equal(2, All<SmallAsteroid>().Length);
        SmallAsteroid small = All<SmallAsteroid>()[0];
        small.DestroyAsteroid(small.gameObject);
        Do("wait 0.02");
        Assert.Single(All<SmallAsteroid>());
        // The big, middle and small asteroids together bring the score to 170.
        Assert.Equal(170, GameManager.Instance.Points);
    }

    [Fact]
    public void TouchingPickupsAddsACoinAndAMissile()
    {
        StartRound();
        Put(Scene.Coins, 0f, 0f);
        Put(Scene.MissilePickup, 0f, 0.3f);
        string said = Do("wait 0.1", "click shop");
        Assert.Contains("sound: coin", said);
        Assert.Equal(1, PlayerPrefsManager.GetCoins());
        Assert.Equal(1, GameManager.Instance.Missiles);
        Assert.Empty(All<RewardCount>());
        // Both the shop's coin count and the HUD's missile count read 1x.
        Assert.Equal(2, Scene.Show().Split('\n').Count(l => l == "text \"1x\""));
    }

    [Fact]
    public void TappedAsteroidTakesAHomingMissileAndLaunchMisslesTargetsEveryAsteroid()
    {
        StartRound();
        ClearAsteroids();
        GameManager.Instance.AddMissile();
        GameObject target = Put(Scene.BigAsteroid, 4f, 3f);
        Do("wait 0.1");
        // Before any missile hit, the hint asks the player to tap an asteroid.
        Assert.Contains("text \"Click on asteroid!\"", Scene.Show());
        Vector3 p = target.transform.position;
        // Invariant keeps a dot as the decimal separator in the tap command, whatever the culture.
        Do(Invariant($"tap {p.x} {p.y}"));
        Assert.Equal(0, GameManager.Instance.Missiles);
        Assert.Single(All<Missile>());
        Do("wait 3");
        Assert.False(target);
        // The hit marks the hint as seen, so it does not come back when another missile is added.
        Assert.Equal(1, PlayerPrefsManager.GetMissileInfo());
        Assert.True(GameManager.Instance.Points >= 20);
        GameManager.Instance.AddMissile();
        Assert.DoesNotContain("Click on asteroid!", Do("wait 0.1", "show"));

        ClearAsteroids();
        GameObject[] targets = { Put(Scene.BigAsteroid, 3f, 2f), Put(Scene.BigAsteroid, -3f, -2f) };
        // With two asteroids, click missile starts one missile at once and the second 0.1 s later.
        Do("wait 0.02", "click missile");
        Assert.Single(All<Missile>());
        Do("wait 0.1");
        Assert.Equal(2, All<Missile>().Length);
        Do("wait 3");
        Assert.All(targets, t => Assert.False(t));

        targets = new[] { Put(Scene.BigAsteroid, 3f, 2f), Put(Scene.BigAsteroid, -3f, -2f), Put(Scene.BigAsteroid, 3f, -2f) };
        Do("wait 0.02", "click missile");
        // One target is destroyed during the launch; nothing may throw, and a missile still ends
        // aimed at the third asteroid.
        UnityEngine.Object.Destroy(targets[1]);
        Assert.DoesNotContain("exception", Do("wait 0.2"));
        Assert.Contains(All<Missile>(), m => m.targetAsteroid == targets[2]);
    }

    [Fact]
    public void HitsDrainTheShieldThenCostLivesUntilGameOver()
    {
        Ship ship = StartRound();
        // Two seconds pass first, so the hit lands after the opening grace.
        Do("wait 2");
        ClearAsteroids();
        GameObject rock = Put(Scene.BigAsteroid, 0f, 0f);
        Do("wait 0.04");
        Assert.False(rock);
        // One big asteroid takes 5 from the full shield of 10.
        Assert.Equal(5f, GameManager.Instance.ShieldPower);
        Assert.Contains(", shield", Scene.Show());
        Do("wait 2");
        ClearAsteroids();
        // The first rock gave 20 points, so 70 more makes 90, the highscore saved when the ship is
        // lost.
        GameManager.Instance.AddPoints(70);
        Put(Scene.BigAsteroid, 0f, 0f);
        // The second hit empties the shield, destroys the ship and costs one of the three lives.
        Assert.Contains("sound: ship explosion", Do("wait 0.04"));
        Assert.False(ship);
        Assert.Equal(2, GameManager.Instance.Lives);
        Assert.Equal(90, PlayerPrefsManager.GetHighscore());
        ClearAsteroids();
        // After 2 s a new ship appears with its shield back at 10.
        Do("wait 2");
        Assert.Single(All<Ship>());
        Assert.Equal(10f, GameManager.Instance.ShieldPower);
        // One life and a shield of 1 make the next hit end the game, and the 2.1 s wait lets the
        // grace run out first.
        GameManager.Instance.ResetLives(1);
        GameManager.Instance.ShieldPower = 1f;
        Do("wait 2.1");
        ClearAsteroids();
        Put(Scene.BigAsteroid, 0f, 0f);
        Do("wait 0.04");
        Assert.Contains("text \"GAME OVER\"", Scene.Show());
        // The interstitial ad follows within 3 s of game over.
        Assert.Contains("ad: interstitial ca-app-pub-3940256099942544/1033173712 shown", Do("wait 3"));
        Assert.Contains("text \"Highscore: 90\"", Scene.Show());
        ClearAsteroids();
        Do("wait 1.9");
        Assert.True(All<BigAsteroid>().Length <= 1, "one big asteroid at most every 2 s");
    }

    [Fact]
    public void ShopStopsTimeAndBuysUpgradesThatApplyAtOnce()
    {
        Prefs("coins=100");
        Ship ship = StartRound();
        Do("click shop");
        Assert.Equal(0f, Time.timeScale);
        string shop = Scene.Show();
        foreach (string line in new[] { "text \"100x\"", "text \"Engine 0\"", "text \"Increase speed Improve maneuverability\"", "text \"x20\"", "button engine \"BUY\"", "text \"x40\"" })
            Assert.Contains(line, shop);
        // The three buys cost 80 of the 100 coins, and each applies at once: engine force 1.3,
        // shield 12 and firepower level 1.
        Do("click engine", "click shield", "click firepower");
        Assert.Equal(20, PlayerPrefsManager.GetCoins());
        Assert.Equal(1.3f, ship.engineForce);
        Assert.Equal(12f, GameManager.Instance.ShieldPower);
        Assert.Equal(1, PlayerPrefsManager.GetFirePowerLevel());
        Assert.Contains("text \"Engine 1\"", Scene.Show());
        // With 20 coins left, the next shield level is out of reach.
        Assert.Contains("button shield \"BUY\" (disabled)", Scene.Show());
        Do("click closeshop");
        Assert.Equal(1f, Time.timeScale);

        PlayerPrefsManager.AddCoins(80);
        // The shop is also reached through pause and menu, and with 80 more coins the second
        // engine and shield levels again cost 80 in all.
        Assert.DoesNotContain("exception", Do("click pause", "click menu", "click shop", "click engine", "click shield"));
        Assert.Equal(new[] { 20, 2, 2 }, new[] { PlayerPrefsManager.GetCoins(), PlayerPrefsManager.GetEngineLevel(), PlayerPrefsManager.GetShieldLevel() });
        // Each shield level adds 2 to the full shield, so it goes from 10 to 12 to 14.
        Assert.Equal(14f, GameManager.Instance.ShieldPower);
    }

    [Fact]
    public void PauseStopsTimeAndMenuReturnsToTheStartScreen()
    {
        StartRound();
        Do("wait 2", "click pause");
        Assert.Contains("text \"PAUSED\"", Scene.Show());
        Asteroid asteroid = All<Asteroid>()[0];
        Vector3 p = asteroid.transform.position;
        Do("wait 1");
        // While paused, the asteroid's x stays the same over a full second.
        Assert.Equal(p.x, asteroid.transform.position.x);
        Do("click resume");
        Assert.Equal(1f, Time.timeScale);
        Do("click pause", "click menu");
        Assert.Contains("button start", Scene.Show());
        Assert.Empty(All<Asteroid>());
        Assert.Empty(All<Ship>());

        Do("click start", "wait 3.2");
        ClearAsteroids();
        // A shield of 1 means the next hit destroys the ship while one missile is held.
        GameManager.Instance.ShieldPower = 1f;
        GameManager.Instance.AddMissile();
        Put(Scene.BigAsteroid, 0f, 0f);
        Do("wait 0.04");
        Assert.Empty(All<Ship>());
        // With no ship, a tap and the way back to the menu throw nothing and spend no missile.
        Assert.DoesNotContain("exception", Do("tap 0 0", "click pause", "click menu"));
        Assert.Equal(1, GameManager.Instance.Missiles);
        Assert.Contains("button start", Scene.Show());
        // Back on the start screen, no ship comes back even after the 2 s respawn time.
        Do("wait 2.1");
        Assert.Empty(All<Ship>());
    }

    [Fact]
    public void OptionSlidersSaveMusicAndSoundAndApplyThem()
    {
        Load();
        Do("click options");
        Assert.Contains("slider music 0.2", Scene.Show());
        Assert.Contains("text \"SOUND\"", Scene.Show());
        // The sliders save at once: music 0.5 is stored and applied to the music source, and sound
        // 0 is stored.
        Do("slide music 0.5", "slide sound 0");
        Assert.Equal(0.5f, PlayerPrefsManager.GetMusicState());
        Assert.Contains("music music, volume 0.5", Scene.Show());
        Assert.Equal(0, PlayerPrefsManager.GetSoundState());
        BigAsteroid big = All<BigAsteroid>()[0];
        // With sound at 0, destroying an asteroid writes no sound line.
        big.DestroyAsteroid(big.gameObject);
        Assert.DoesNotContain(Said, l => l.StartsWith("sound:"));
        Do("click closeoptions");
        Assert.Contains("button start", Scene.Show());
    }

    [Fact]
    public void InfoPanelShowsItsTexts()
    {
        Load();
        Do("click info");
        string shown = Scene.Show();
        Assert.Contains("text \"If you have suggestions for the game", shown);
        Assert.Contains("text \"Programming\"", shown);
        Assert.Contains("button closeinfo \"Back\"", shown);
        Do("click closeinfo");
        Assert.Contains("button start", Scene.Show());
    }

    [Fact]
    public void ShareStartsTheChooserWithTheRecommendation()
    {
        Load();
        Do("click share");
        // Share writes the chooser title, a send action of plain text and a recommendation,
        // followed on a new line by the store address.
        Assert.Contains(Said, s => s.StartsWith("share: chooser \"Share\", action android.intent.action.SEND, type text/plain, text: I recommend you ") && s.Contains("\nhttps://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        Load();
        Do("click quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PolishDeviceGetsPolishLabels()
    {
        // A Polish locale in LANG switches the menu labels, the shared text and the HUD to Polish.
        Environment.SetEnvironmentVariable("LANG", "pl_PL.UTF-8");
        Load();
        string shown = Scene.Show();
        foreach (string line in new[] { "text \"Rekord: 0\"", "button options \"Opcje\"", "button share \"Poleć\"", "button quit \"Wyjście\"" })
            Assert.Contains(line, shown);
        Do("click share");
        Assert.Contains(Said, l => l.Contains("text: Polecam Ci tę grę"));
        Do("click start", "wait 1.1");
        Assert.Contains("text \"WYNIK: 0\"", Scene.Show());
    }

    [Fact]
    public void ProgressLastsToTheNextRunAndResetShipKeepsTheSettings()
    {
        // The stored progress is highscore 300, engine level 2, rating done and the missile hint
        // seen.
        Prefs("highscore=300", "engine=2", "rating_done=1", "missile_info=1");
        Load();
        Do("click options", "slide music 0.4", "slide sound 0", "click closeoptions", "click start", "wait 1.1");
        Put(Scene.Coins, 0f, 0f);
        // Picking up the coin saves 1 coin before the next Load reads it back.
        Do("wait 0.1");
        Load();
        Assert.Contains("music: music, volume 0.4, looped", Said);
        Assert.Equal(new[] { 1, 0, 300, 2 }, new[] { PlayerPrefsManager.GetCoins(), PlayerPrefsManager.GetSoundState(), PlayerPrefsManager.GetHighscore(), PlayerPrefsManager.GetEngineLevel() });
        // Reset sets coins, highscore, engine level, rating state and the missile hint back to 0,
        // but keeps the music at 0.4 and sound at 0 chosen earlier.
        Do("reset");
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { PlayerPrefsManager.GetCoins(), PlayerPrefsManager.GetHighscore(), PlayerPrefsManager.GetEngineLevel(), PlayerPrefsManager.GetRatingDone(), PlayerPrefsManager.GetMissileInfo() });
        Assert.Equal(0.4f, PlayerPrefsManager.GetMusicState());
        Assert.Equal(0, PlayerPrefsManager.GetSoundState());
        Assert.Equal(0, PlayerPrefsManager.GetRatingCount());
        Assert.Contains("text \"Highscore: 0\"", Scene.Show());
    }
}
