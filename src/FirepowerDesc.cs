/*
 * Writes a fixed firepower description into the attached Text each frame, in Polish when the
 * detected language is "pl", otherwise in English.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirepowerDesc : MonoBehaviour {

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
            text.text = "Zwiększ\nliczbę\ndział";
        } else {
            text.text = "Increase\nnumber\nof guns";
        }
    }
}
