/*
 * Rewrites the attached Text every frame with the GameManager points, labelled in Polish or
 * English.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayScore : MonoBehaviour {

    Text text;
    string lang;

	void Awake () {
        text = GetComponent<Text>();
    }

    void Start () {
        lang = LanguageDetect.GetLanguage();
    }

    void Update () {
        // Any language code other than "pl" falls back to the English label.
        if (lang == "pl") {
            text.text = "WYNIK: " + GameManager.Instance.Points;
        } else {
            text.text = "SCORE: " + GameManager.Instance.Points;
        }
    }
}
