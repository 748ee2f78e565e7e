/*
 * Destroys the object as soon as its position passes any edge stored in the scene's CameraBounds.
 * It looks CameraBounds up in Start, after CameraBounds has set its values in Awake.
 */
using UnityEngine;

public class DestroyOutOfCamera : MonoBehaviour
{
    private CameraBounds cameraBounds;
    // Start is called before the first frame update
    private void Start()
    {
        cameraBounds = FindObjectOfType<CameraBounds>();
    }
    private void Update()
    {
		if(transform.position.x > cameraBounds.topRight.x)
		{
        Destroy(gameObject);
		}
		if(transform.position.x < cameraBounds.bottomLeft.x)
		{
			Destroy(gameObject);
		}
		if(transform.position.y > cameraBounds.topRight.y)
		{
			Destroy(gameObject);
		}
		if(transform.position.y< cameraBounds.bottomLeft.y)
		{
			Destroy(gameObject);
		}
    }
}
