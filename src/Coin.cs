/*
 * When the player enters its trigger, the coin plays its optional sound if sound is enabled,
 * removes itself and adds one to the saved coin total.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
    public AudioClip collectSound;
	private void OnTriggerEnter2D(Collider2D other)
	{
        if(other.tag == "Player")
        {
            if (collectSound != null && PlayerPrefsManager.GetSoundState() > 0 )
            {
                AudioSource.PlayClipAtPoint(collectSound, transform.position);
            }
            Destroy(gameObject);
            PlayerPrefsManager.AddCoins(1);
        }
	}
}
