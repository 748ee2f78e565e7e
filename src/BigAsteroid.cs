/*
 * Breaks up a large asteroid when a collider tagged Bullet or MissileExplosion enters its trigger.
 * Both paths do the same things: play an optional sound, leave a short-lived explosion, ask the
 * LevelManager found in Awake to spawn middle asteroids here, grant a reward, add scoreValue to
 * the GameManager singleton and show it as floating text. Only the bullet path destroys the object
 * that hit it, and only the missile path calls PlayerPrefsManager.SetMissileInfo.
 */
using UnityEngine;

public class BigAsteroid : MonoBehaviour {
    private LevelManager levelManager;
    [SerializeField]
    private GameObject destroyEffect;
    [SerializeField]
    private int scoreValue;
    public AudioClip destroySound;
    private void Awake()
    {
        levelManager = FindObjectOfType<LevelManager>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Bullet")
        {
            DestroyAsteroid(other.gameObject);
        }
        
        if (other.tag == "MissileExplosion")
        {
            DestroyByMissile();
        }
    }
    public void DestroyAsteroid(GameObject hitBy)
    {
        // Sound plays only when a clip is assigned and the saved sound state is above zero.
        if (destroySound != null && PlayerPrefsManager.GetSoundState() >0)
        AudioSource.PlayClipAtPoint(destroySound, transform.position);

        GameObject explosion = Instantiate(destroyEffect, transform.position, transform.rotation);
        levelManager.SpawnMiddleAsteroids(transform.position);
        // The explosion instance removes itself after 1.5 seconds.
        Destroy(explosion, 1.5f);
        levelManager.Reward(transform);
        GameManager.Instance.AddPoints(scoreValue);
        FloatingTextController.CreateFloatingText(scoreValue.ToString(), gameObject.transform);
        Destroy(hitBy);
        Destroy(gameObject);
    }

    public void DestroyByMissile()
    {
        if (destroySound != null && PlayerPrefsManager.GetSoundState() > 0)
        AudioSource.PlayClipAtPoint(destroySound, transform.position);

        GameObject explosion = Instantiate(destroyEffect, transform.position, transform.rotation);
        levelManager.SpawnMiddleAsteroids(transform.position);
        Destroy(explosion, 1.5f);
        levelManager.Reward(transform);
        GameManager.Instance.AddPoints(scoreValue);
        PlayerPrefsManager.SetMissileInfo();
        FloatingTextController.CreateFloatingText(scoreValue.ToString(), gameObject.transform);
        Destroy(gameObject);
    }
}
