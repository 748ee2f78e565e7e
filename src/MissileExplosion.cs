/*
 * Responds to 2D trigger contacts by testing the other collider's tag against Asteroid.
 */
using UnityEngine;

public class MissileExplosion : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Asteroid")
        {
            
        }
    }
}
