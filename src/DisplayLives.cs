using UnityEngine;
using UnityEngine.UI;

public class DisplayLives : MonoBehaviour {
    private Text text;

    private void Awake() {
        text = GetComponent<Text>();
    }

    // Start is called before the first frame update
    void Start() { }

    // Update is called once per frame
    void Update() {
        // Polled every frame, so any change to Lives appears immediately.
        text.text = "x" + GameManager.Instance.Lives;
    }
}
