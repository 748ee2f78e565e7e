/*
 * Handles the destruction of a small asteroid. A Bullet trigger destroys it together with the
 * bullet, a MissileExplosion trigger goes through DestroyByMissile, and the ship's shield calls
 * DestroyAsteroid directly. Both paths play the sound when sound is enabled, spawn a 1.5 s effect,
 * let LevelManager reward at this position, add scoreValue points and show them as floating text.
 */
using UnityEngine;

public class SmallAsteroid : MonoBehaviour {

    LevelManager levelManager;

    [SerializeField] GameObject destroyEffect;

    [SerializeField] private int scoreValue;
    public AudioClip destroySound;

    private void Awake()
    {
        // Cached here so that both destroy paths can call Reward without searching the scene
        // again.
        levelManager = FindObjectOfType<LevelManager>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bullet")
        {
            DestroyAsteroid(other.gameObject);
        }
        if (other.tag == "MissileExplosion")
        {
            DestroyByMissile();
        }
    }

    /// <summary>
    /// hitBy is the object that hit the asteroid. The shield passes the asteroid itself, so only it is
    /// destroyed.
    /// </summary>
    public void DestroyAsteroid(GameObject hitBy)
    {
        if (destroySound != null && PlayerPrefsManager.GetSoundState() > 0)
        {
            AudioSource.PlayClipAtPoint(destroySound, transform.position);
        }

        
        GameObject effect = Instantiate(destroyEffect, transform.position, transform.rotation);
        Destroy(effect, 1.5f);

        levelManager.Reward(transform);

        GameManager.Instance.AddPoints(scoreValue);

        FloatingTextController.CreateFloatingText(scoreValue.ToString(), gameObject.transform);

        Destroy(hitBy);
        Destroy(gameObject);
    }

    public void DestroyByMissile()
    {
        if (destroySound != null && PlayerPrefsManager.GetSoundState() > 0)
        {
            AudioSource.PlayClipAtPoint(destroySound, transform.position);
        }

        
        GameObject effect = Instantiate(destroyEffect, transform.position, transform.rotation);
        Destroy(effect, 1.5f);

        levelManager.Reward(transform);

        // Only the missile path calls SetMissileInfo. It destroys no other object, so the
        // explosion outlives the asteroid.
        PlayerPrefsManager.SetMissileInfo();

        GameManager.Instance.AddPoints(scoreValue);

        FloatingTextController.CreateFloatingText(scoreValue.ToString(), gameObject.transform);

        Destroy(gameObject);
    }
}
