/*
 * Sets the attached Text to a rate-the-game caption, Polish for language "pl" and English
 * otherwise, reassigned each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateLabel : MonoBehaviour {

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
            text.text = "Oceń grę!";
        } else {
            text.text = "Rate game!";
        }
    }
}
