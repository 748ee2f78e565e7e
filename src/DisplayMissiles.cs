using UnityEngine;
using UnityEngine.UI;

public class DisplayMissiles : MonoBehaviour {
    private Text text;
    private Color up;
    private Color down;

    private void Awake() {
        text = GetComponent<Text>();
    }

    // Start is called before the first frame update
    void Start() {
        // Both colours keep the Text's starting tint and differ only in alpha.
        up = text.color;
        up.a = 1f;
        down = text.color;
        down.a = 0.2f;
    }

    // Update is called once per frame
    void Update() {
        text.text = GameManager.Instance.Missiles + "x";
        // Dimmed at zero missiles, when taps on asteroids do nothing.
        if (GameManager.Instance.Missiles == 0) {
            text.color = down;
        } else {
            text.color = up;
        }
    }
}
