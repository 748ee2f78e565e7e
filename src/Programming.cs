/*
 * Sets the attached Text to "Programowanie" when the device language is "pl", otherwise to
 * "Programming".
 */
using UnityEngine;
using UnityEngine.UI;

public class Programming : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "Programowanie";
        }
        else
        {
            text.text = "Programming";
        }
    }
}
