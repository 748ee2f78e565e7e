/*
 * Shows the shield level from PlayerPrefsManager on the attached Text, re-read every frame so
 * changes appear immediately; the prefix follows the language detected in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldLabel : MonoBehaviour {

    Text text;
    string lang;

	void Awake () {
        text = GetComponent<Text>();
    }

    void Start () {
        lang = LanguageDetect.GetLanguage();
    }

    void Update () {
        if (lang == "pl") {
            text.text = "Tarcza " + PlayerPrefsManager.GetShieldLevel();
        } else {
            text.text = "Shield " + PlayerPrefsManager.GetShieldLevel();
        }
    }
}
