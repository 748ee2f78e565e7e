/*
 * Gives the asteroid a random launch impulse along its up direction and a random spin at Start,
 * and on a click spends one GameManager missile to have the Ship fire at it.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour {
    public float minSpeed;
    public float maxSpeed;
    public float minRotation;
    public float maxRotation;
    private Rigidbody2D rb;

    private void Awake() {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Start() {
        float speed = Random.Range(minSpeed, maxSpeed);
        float rotation = Random.Range(minRotation, maxRotation);

        rb.AddForce(transform.up * speed, ForceMode2D.Impulse);
        rb.AddTorque(rotation, ForceMode2D.Impulse);
    }

    private void OnMouseDown() {
        if (GameManager.Instance.Missiles < 1) {
            return;
        }

        // With no ship, as during the respawn delay, a tap does nothing either.
        Ship s = FindObjectOfType<Ship>();
        if (!s) {
            return;
        }
        s.FireMissile(gameObject);

        // Removed only after FireMissile, so a click that returns early costs no missile.
        GameManager.Instance.RemoveMissile();
    }
}
