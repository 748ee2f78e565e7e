/*
 * Each frame, sets the Text to "x" plus the shield upgrade cost for the saved shield level, or to
 * "MAX" when GameManager reports that cost as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculateShieldCost : MonoBehaviour {
    private Text text;

    private void Awake() {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        if (GameManager.Instance.GetShieldCost(PlayerPrefsManager.GetShieldLevel()) == 0) {
            text.text = "MAX";
        } else {
            text.text = "x" + GameManager.Instance.GetShieldCost(PlayerPrefsManager.GetShieldLevel()).ToString();
        }
    }
}
