/*
 * Sets the attached Text to "Nie pokazuj" when the device language is "pl", otherwise to "Don't
 * show it".
 */
using UnityEngine;
using UnityEngine.UI;

public class DontShowIt : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "Nie pokazuj";
        }
        else
        {
            text.text = "Don't show it";
        }
    }
}
