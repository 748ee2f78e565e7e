/*
 * Handles a mid-sized asteroid being hit. A bullet or a missile explosion trigger destroys it,
 * plays an optional sound when sound is on, and leaves a 1.5 second effect. Through LevelManager
 * it also splits into two small asteroids and may drop a reward, and its scoreValue is added to
 * the score with floating text. With a bullet, the bullet is destroyed along with the asteroid; a
 * missile hit leaves the explosion in place and sets the stored missile info flag.
 */
using UnityEngine;

public class MiddleAsteroid : MonoBehaviour
{
    /// <summary>
    /// Found in Awake and used for splitting and rewards.
    /// </summary>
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
        if (other.tag == "Bullet")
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
        if (destroySound != null && PlayerPrefsManager.GetSoundState() > 0)
        {
            AudioSource.PlayClipAtPoint(destroySound, transform.position);
        }
        GameObject effect = Instantiate(destroyEffect, transform.position, transform.rotation);
        levelManager.SpawnSmallAsteroids(transform.position);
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
        levelManager.SpawnSmallAsteroids(transform.position);
        Destroy(effect, 1.5f);
        levelManager.Reward(transform);
        GameManager.Instance.AddPoints(scoreValue);
        PlayerPrefsManager.SetMissileInfo();
        FloatingTextController.CreateFloatingText(scoreValue.ToString(), gameObject.transform);
        Destroy(gameObject);
    }

}
