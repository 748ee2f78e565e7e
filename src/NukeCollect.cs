/*
 * Missile pickup: when a Player-tagged collider touches it, GameManager gains a missile, the
 * collect sound plays if sound is on, and the pickup is removed.
 */
using UnityEngine;

public class NukeCollect : MonoBehaviour
{

    public AudioClip collectSound;

    private void Awake()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {            
            GameManager.Instance.AddMissile();
            if (collectSound != null && PlayerPrefsManager.GetSoundState() > 0)
            {
                AudioSource.PlayClipAtPoint(collectSound, transform.position);
            }
            Destroy(gameObject);
        }
    }
}
