using UnityEngine;
using UnityEngine.UI;

public class DisplayCoins : MonoBehaviour {
    private Text text;

    private void Awake() {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        // Reads saved coins every frame, so purchases show up immediately.
        text.text = PlayerPrefsManager.GetCoins() + "x";
    }
}
