/*
 * Drives the player's ship. FixedUpdate turns LevelManager's turn and move flags into torque and
 * forward force. Update fires bullets on a cooldown while LevelManager.CanFire is set, and the
 * saved fire-power level picks the spread. An asteroid trigger costs GameManager shield power
 * after a two-second grace period. When power reaches zero the ship is destroyed; otherwise a
 * coroutine raises the shield and destroys the asteroid. Destruction saves the highscore, removes
 * a life and has LevelManager respawn the ship or show game over. Missiles spawn at gun0 with an
 * asteroid target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ship : MonoBehaviour {

    /// <summary>
    /// Found in Awake. Its input flags are read every frame, and Start resets them so a new ship
    /// begins idle and unable to fire.
    /// </summary>
    LevelManager levelManager;

    /// <summary>
    /// Overwritten in Start and in UpdateEnginePowerAfterUpgrade from the saved engine level, so a
    /// value set in the Inspector does not survive.
    /// </summary>
    public float engineForce;

    public float turnForce = 10;

    public float bouceForce = 0.2f;

    Rigidbody2D rb;

    CircleCollider2D circleCollider;
    [SerializeField] GameObject engine1;

    [SerializeField] GameObject bullet;

    public float bulletSpeed = 10;

    float firerate;

    /// <summary>
    /// Seconds between volleys. It is recomputed every Update from the saved firerate level, so an
    /// upgrade applies on the next frame.
    /// </summary>
    public float fireRate;

    /// <summary>
    /// Earliest Time.time at which the next volley may fire. It starts at 0, so the first volley
    /// can fire as soon as CanFire is set.
    /// </summary>
    float lastFire;

    [SerializeField] GameObject destroyEffect;

    /// <summary>
    /// Set every FixedUpdate: -1 for left, 1 for right, 0 for neither. Left wins when both flags
    /// are set.
    /// </summary>
    float turn;

    float thrust;

    [SerializeField] GameObject shield;

    [SerializeField] GameObject missile;

    bool isShipStarting;
    /// <summary>
    /// Time of Start. Asteroid hits within the next two seconds cost no shield power.
    /// </summary>
    float startTime;
    float endStartTime;

    /// <summary>
    /// Bullet spawn points. gun0 fires alone or with gun1 and gun2, gun1 and gun2 form the two-gun
    /// pair, and gun3 and gun4 join only at fire-power level 3.
    /// </summary>
    [SerializeField] GameObject gun0;
    [SerializeField] GameObject gun1;
    [SerializeField] GameObject gun2;
    [SerializeField] GameObject gun3;
    [SerializeField] GameObject gun4;
    
    public AudioClip shootSound;
    public AudioClip playerDestroySound;
    
    /// <summary>
    /// Components and the LevelManager are cached here, before Start runs, so that Start and
    /// collisions can rely on them.
    /// </summary>
    void Awake () {
        rb = GetComponent<Rigidbody2D>();
        levelManager = FindObjectOfType<LevelManager>();
        circleCollider = GetComponent<CircleCollider2D>();
	}

    void Start()
    {
        engine1.gameObject.SetActive(false);
        shield.gameObject.SetActive(false);
        engineForce = GameManager.Instance.GetEnginePower(PlayerPrefsManager.GetEngineLevel());
        isShipStarting = true;
        startTime = Time.time;
        // Clearing the shared input flags stops a respawned ship from inheriting held input or
        // firing right away.
        levelManager.CanFire = false;
        levelManager.IsMovingForward = false;
        levelManager.IsTurningLeft = false;
        levelManager.IsTurningRight = false;
    }

    void Update() {

        
        fireRate = GameManager.Instance.GetFirerateTime(PlayerPrefsManager.GetFirerateLevel());
        

        if (levelManager.CanFire)
        {
            // Still cooling down. For example, with fireRate 0.5 and a volley at t=10, lastFire
            // becomes 10.5, and every frame before 10.5 returns here.
            if (Time.time < lastFire)
            {
                return;
            }
            else
            {
                // The next allowed time is set before spawning. Each case below sets it again to
                // the same value.
                lastFire = Time.time + fireRate;
                if (shootSound != null && PlayerPrefsManager.GetSoundState() > 0)
                {
                    AudioSource.PlayClipAtPoint(shootSound, transform.position);
                }
                

                // Level 0 fires one bullet from gun0, level 1 two from gun1 and gun2, level 2
                // three from gun0 to gun2, and level 3 five from all guns. Any other level falls
                // back to the single gun0 shot.
                switch (PlayerPrefsManager.GetFirePowerLevel())
                {
                    case 0:
                        GameObject shoot0 = Instantiate(bullet, gun0.transform.position, transform.rotation);
                        // Each bullet takes the ship's rotation and flies along the ship's local
                        // up axis at bulletSpeed. The ship's own velocity is not added.
                        shoot0.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));
                        lastFire = Time.time + fireRate;
                        break;
                    case 1:
                        GameObject shoot1_1 = Instantiate(bullet, gun1.transform.position, transform.rotation);
                        shoot1_1.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        GameObject shoot1_2 = Instantiate(bullet, gun2.transform.position, transform.rotation);
                        shoot1_2.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        lastFire = Time.time + fireRate;
                        break;
                    case 2:
                        GameObject shoot2_2 = Instantiate(bullet, gun0.transform.position, transform.rotation);
                        shoot2_2.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        GameObject shoot2_3 = Instantiate(bullet, gun1.transform.position, transform.rotation);
                        shoot2_3.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        GameObject shoot2_4 = Instantiate(bullet, gun2.transform.position, transform.rotation);
                        shoot2_4.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        lastFire = Time.time + fireRate;
                        break;
                    case 3:
                        GameObject shoot_1 = Instantiate(bullet, gun0.transform.position, transform.rotation);
                        shoot_1.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        GameObject shoot_2 = Instantiate(bullet, gun1.transform.position, transform.rotation);
                        shoot_2.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        GameObject shoot_3 = Instantiate(bullet, gun2.transform.position, transform.rotation);
                        shoot_3.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        GameObject shoot_4 = Instantiate(bullet, gun3.transform.position, transform.rotation);
                        shoot_4.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        GameObject shoot_5 = Instantiate(bullet, gun4.transform.position, transform.rotation);
                        shoot_5.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));

                        lastFire = Time.time + fireRate;
                        break;
                    default:
                        GameObject shoot0_default = Instantiate(bullet, gun0.transform.position, transform.rotation);
                        shoot0_default.gameObject.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));
                        lastFire = Time.time + fireRate;
                        break;
                }
            }
        }
        
	}

    void FixedUpdate() {
       
        if (levelManager.IsTurningLeft)
        {
            turn = -1.0f;
        }
        else if (levelManager.IsTurningRight)
        {
            turn = 1.0f;
        }
        else
        {
            turn = 0.0f;
        }

        if (levelManager.IsMovingForward)
        {
            thrust = 1.0f;
        }
        else
        {
            thrust = 0.0f;
        }

        // A positive turn (right) gives negative torque, which turns a 2D body clockwise. With
        // turnForce 10 and turn 1, the torque is -10.
        if (turn != 0)
        {
            rb.AddTorque(turnForce * -turn);
        }


        if (thrust > 0)
        {
            // The push follows the ship's facing direction, scaled by engineForce. The engine
            // flame is shown only while thrust is applied.
            rb.AddForce(transform.up * thrust * engineForce);
            engine1.gameObject.SetActive(true);
        }
        else
        {
            engine1.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs as a coroutine so that one missile per asteroid is spawned over time, not all in one
    /// frame.
    /// </summary>
    public void LaunchMissles()
    {
        StartCoroutine(LaunchMisslesIE());
    }

    IEnumerator LaunchMisslesIE()
    {       
        // The target list is captured once. Asteroids spawned after this call are not targeted.
        Asteroid[] asteroidsToDestroy = FindObjectsOfType<Asteroid>();

        for (int i = 0; i < asteroidsToDestroy.Length; i++)
        {           
            // An asteroid destroyed since the targets were collected gets no missile.
            if (!asteroidsToDestroy[i])
            {
                continue;
            }
            GameObject instMissile = Instantiate(missile, gun0.transform.position, transform.rotation);
            instMissile.gameObject.GetComponent<Missile>().targetAsteroid = asteroidsToDestroy[i].gameObject;
            // Missile i leaves about 0.1·i seconds after the first, so with 10 asteroids the last
            // one leaves after about 0.9 s.
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Spawns a single missile at gun0, aimed at the given target, with no delay.
    /// </summary>
    public void FireMissile(GameObject target)
    {
        GameObject instMissile = Instantiate(missile, gun0.transform.position, transform.rotation);
        instMissile.gameObject.GetComponent<Missile>().targetAsteroid = target.gameObject;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
       // Only Asteroid-tagged objects count. They must carry AsteroidDamage to supply damageValue.
       if (other.tag == "Asteroid")
        {
            // Grace period: with startTime 5, a hit at 6.5 costs nothing but still raises the
            // shield below.
            if (Time.time > startTime + 2)
            {
                GameManager.Instance.ShieldPower -= other.gameObject.GetComponent<AsteroidDamage>().damageValue;
            }
            // A hit larger than the remaining power is clamped. For example, power 3 and damage 5
            // give -2, which is stored as 0 before the ship is destroyed.
            if (GameManager.Instance.ShieldPower <= 0)
            {               
                GameManager.Instance.ShieldPower = 0;

                DestroyShip();
            }
            else
            {
                StartCoroutine(ActivateShield(other.gameObject));
            }
        }
    }

    void DestroyShip()
    {
        // The highscore is saved before the life is removed. Lives is checked after RemoveLive, so
        // losing the last life leads to the game over screen instead of a respawn.
        CheckHighscore();

        GameManager.Instance.RemoveLive();

        if (playerDestroySound != null && PlayerPrefsManager.GetSoundState() > 0)
        {
            AudioSource.PlayClipAtPoint(playerDestroySound, transform.position);
        }

        if (GameManager.Instance.Lives > 0)
        {
            levelManager.RecreateShip();
        }
        else
        {
            levelManager.ShowGameOverScreen();
        }


        // The effect spawns at the ship's position before the ship is destroyed, and is itself
        // removed after 1.5 s.
        GameObject effect = Instantiate(destroyEffect, transform.position, transform.rotation);
        Destroy(effect, 1.5f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Shows the shield and disables the collider for two seconds, so no other asteroid can hit the
    /// ship in that time. The colliding asteroid is destroyed through whichever size component it
    /// carries, with itself passed as hitBy.
    /// </summary>
    IEnumerator ActivateShield(GameObject asteroid)
    {
        shield.gameObject.SetActive(true);
        circleCollider.enabled = false;

        BigAsteroid ba = asteroid.GetComponent<BigAsteroid>();
        if (ba)
        {
            ba.DestroyAsteroid(ba.gameObject);
        }

        MiddleAsteroid ma = asteroid.GetComponent<MiddleAsteroid>();
        if (ma)
        {
            ma.DestroyAsteroid(ma.gameObject);
        }

        SmallAsteroid sa = asteroid.GetComponent<SmallAsteroid>();
        if (sa)
        {
            sa.DestroyAsteroid(sa.gameObject);
        }

        yield return new WaitForSeconds(2.0f);

        shield.gameObject.SetActive(false);
        circleCollider.enabled = true;
    }

    /// <summary>
    /// Lets an engine upgrade reach the current ship without a respawn.
    /// </summary>
    public void UpdateEnginePowerAfterUpgrade()
    {
        engineForce = GameManager.Instance.GetEnginePower(PlayerPrefsManager.GetEngineLevel());
    }

    /// <summary>
    /// Points are stored only when strictly greater than the saved highscore; an equal score leaves
    /// it as it is.
    /// </summary>
    private void CheckHighscore()
    {
        if (GameManager.Instance.Points > PlayerPrefsManager.GetHighscore())
        {
            PlayerPrefsManager.SetHighscore(GameManager.Instance.Points);
        }
    }
}
