/*
 * Enables the shield button and shows it opaque only when GameManager reports a nonzero cost for
 * the stored shield level and the saved coins cover it; otherwise it is disabled and dimmed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldButtonVisibility : MonoBehaviour {

    Button button;
    Color up;
    Color down;

	void Awake () {
        button = GetComponent<Button>();
    }

    /// <summary>
    /// Both colours keep the Image's original RGB and differ only in alpha, so dimming preserves
    /// the tint.
    /// </summary>
    void Start () {
        up = button.GetComponent<Image>().color;
        up.a = 1.0f;
        down = button.GetComponent<Image>().color;
        down.a = 0.2f;
        CheckButton();
    }

    /// <summary>
    /// Rechecked every frame so the button reacts as soon as the coins or the level change.
    /// </summary>
    void Update () {
        CheckButton();
    }

    private void CheckButton() {
        if (GameManager.Instance.GetShieldCost(PlayerPrefsManager.GetShieldLevel()) == 0) {
            button.interactable = false;
            button.GetComponent<Image>().color = down;
        } else if (PlayerPrefsManager.GetCoins() >= GameManager.Instance.GetShieldCost(PlayerPrefsManager.GetShieldLevel())) {
            button.interactable = true;
            button.GetComponent<Image>().color = up;
        } else {
            button.interactable = false;
            button.GetComponent<Image>().color = down;
        }
    }
}
