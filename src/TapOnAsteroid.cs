/*
 * Sets the attached Text to "Kliknij asteroidę!" when the device language is "pl", otherwise to
 * "Click on asteroid!".
 */
using UnityEngine;
using UnityEngine.UI;

public class TapOnAsteroid : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "Kliknij asteroidę!";
        }
        else
        {
            text.text = "Click on asteroid!";
        }
    }
}
