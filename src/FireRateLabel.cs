/*
 * Shows the fire-rate level from PlayerPrefsManager on the attached Text, re-read each frame so a
 * new level updates the label; the wording follows the detected language.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireRateLabel : MonoBehaviour {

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
            text.text = "Działa " + PlayerPrefsManager.GetFirerateLevel();
        } else {
            text.text = "Cannons " + PlayerPrefsManager.GetFirerateLevel();
        }
    }
}
