/*
 * Sets the attached Text to "PAUZA" when the device language is "pl", otherwise to "PAUSED".
 */
using UnityEngine;
using UnityEngine.UI;

public class Paused : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "PAUZA";
        }
        else
        {
            text.text = "PAUSED";
        }
    }
}
