/*
 * Fills the attached Text every frame with a fixed engine description, in Polish when the language
 * read in Start is "pl", otherwise in English.
 */
using UnityEngine;
using UnityEngine.UI;

public class EngineDesc : MonoBehaviour {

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
            text.text = "Zwiększ prędkość\nPopraw\nzwrotność";
        } else {
            text.text = "Increase speed\nImprove\nmaneuverability";
        }
    }
}
