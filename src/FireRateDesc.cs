/*
 * Writes a fixed fire-rate description into the attached Text each frame, in Polish when the
 * detected language is "pl", otherwise in English.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireRateDesc : MonoBehaviour {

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
            text.text = "Zwiększ\nczęstotliwość\nstrzelania";
        } else {
            text.text = "Increase\nfiring\nfrequency";
        }
    }
}
