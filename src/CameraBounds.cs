/*
 * Computes the screen's world-space corners once in Awake, so scripts that read them in Start get
 * values that are already set.
 */
using UnityEngine;

public class CameraBounds : MonoBehaviour
{

    public Vector3 topRight { get; private set; }
    public Vector3 bottomLeft { get; private set; }

    private void Awake()
    {
        topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
        bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f));
    }
}
