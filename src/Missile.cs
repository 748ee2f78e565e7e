/*
 * Steers a missile toward its target asteroid every physics step, destroys it once the target is
 * gone, and spawns a two-second explosion when it touches any collider tagged Asteroid.
 */
using UnityEngine;
public class Missile : MonoBehaviour
{
	#region Variabl

	Rigidbody2D rb; 
	[SerializeField]
	private GameObject missileExplosion;
	public float speed = 5;
	public float rotatinSpeed = 200;
	public  GameObject targetAsteroid{get;set;}
	#endregion

	void Awake() {
		rb = GetComponent<Rigidbody2D>();
	}

	void Start() {
		
	}

	void FixedUpdate()
	{
		if(!targetAsteroid)
		{
			Destroy(gameObject);
			return;
		}
		Vector2 fromTarget = (Vector2)transform.position - (Vector2)targetAsteroid.transform.position;
		fromTarget.Normalize();
		// The sign of the cross product's z picks which way to turn at the fixed rate; exactly
		// zero means already aligned, so rotation stops.
		float cross = Vector3.Cross(fromTarget, transform.up).z;
		if(cross > 0)
		{
			rb.angularVelocity = rotatinSpeed;
		}
		else if(cross < 0)
		{
			rb.angularVelocity = -rotatinSpeed;
		}
		else
		{
			rb.angularVelocity = 0;
		}	
		rb.velocity = transform.up * speed;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Asteroid")
		{
			GameObject explosion = Instantiate(missileExplosion, transform.position, transform.rotation);
			Destroy(explosion, 2);
			Destroy(gameObject);
		}
	}
}
