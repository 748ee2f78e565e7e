/*
 * Sets the attached Text to "MUZYKA" when the device language is "pl", otherwise to "MUSIC".
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "MUZYKA";
        }
        else
        {
            text.text = "MUSIC";
        }
    }
}
