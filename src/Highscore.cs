using UnityEngine;
using UnityEngine.UI;

public class Highscore : MonoBehaviour {
    private Text text;

    private void Awake() {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        // Reads the saved high score every frame, so new records show immediately.
        text.text = "Highscore: " + PlayerPrefsManager.GetHighscore();
    }
}
