/*
 * Shows the firepower level from PlayerPrefsManager on the attached Text, re-read every frame; the
 * prefix is Polish for language "pl" and English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirepowerLabel : MonoBehaviour {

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
            text.text = "Siła ognia " + PlayerPrefsManager.GetFirePowerLevel();
        } else {
            text.text = "Fire power " + PlayerPrefsManager.GetFirePowerLevel();
        }
    }
}
