/*
 * Wraps the object around the screen edges, using screen corners converted to world space once in
 * Start and the circle collider's radius as a margin.
 */
using UnityEngine;

public class BoundController : MonoBehaviour {

    private Vector3 topRight;
    private Vector3 bottomLeft;
    private CircleCollider2D col;
	// Use this for initialization
    void Awake()
    {
        col = GetComponent<CircleCollider2D>();
    }


	void Start () {
        topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
        bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f));
	}

    void FixedUpdate()
    {
        // The radius margin lets the object leave the screen fully before it jumps, and it
        // reappears just outside the opposite edge. With topRight.x 10, bottomLeft.x -10 and
        // radius 0.5, x 10.6 moves to -10.5. The else-if chain wraps at most one axis per physics
        // step.
        if(transform.position.x-col.radius > topRight.x)
        {
            transform.position = new Vector2(bottomLeft.x-col.radius, transform.position.y);
        }
        else if(transform.position.x + col.radius < bottomLeft.x)
        {
            transform.position = new Vector2(topRight.x+col.radius, transform.position.y);
        }
        else if (transform.position.y - col.radius > topRight.y)
        {
            transform.position = new Vector2(transform.position.x, bottomLeft.y - col.radius);
        }
        else if (transform.position.y + col.radius < bottomLeft.y)
        {
            transform.position = new Vector2(transform.position.x, topRight.y + col.radius);
        }




    }
}
