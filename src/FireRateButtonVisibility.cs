/*
 * Each frame, makes the fire rate upgrade button clickable and fully opaque only when the saved
 * coins cover the next level's cost; otherwise the button is disabled and faded.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireRateButtonVisibility : MonoBehaviour {
    private Button button;
    private Color up;
    private Color down;

    private void Awake() {
        button = GetComponent<Button>();
    }

    /// <summary>
    /// Both colors copy the Image's starting color and differ only in alpha.
    /// </summary>
    private void Start() {
        up = button.GetComponent<Image>().color;
        up.a = 1f;
        down = button.GetComponent<Image>().color;
        down.a = 0.2f;

        CheckButton();
    }

    // Update is called once per frame
    void Update() {
        CheckButton();
    }

    private void CheckButton() {
        // Tested first: a cost of 0 would otherwise pass the >= check for any coin count.
        if (GameManager.Instance.GetFirerateCost(PlayerPrefsManager.GetFirerateLevel()) == 0) {
            button.interactable = false;
            button.GetComponent<Image>().color = down;
            return;
        }

        if (PlayerPrefsManager.GetCoins() >= GameManager.Instance.GetFirerateCost(PlayerPrefsManager.GetFirerateLevel())) {
            button.interactable = true;
            button.GetComponent<Image>().color = up;
        } else {
            button.interactable = false;
            button.GetComponent<Image>().color = down;
        }
    }
}
