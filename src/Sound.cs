/*
 * Sets the attached Text to "DŹWIĘK" when the device language is "pl", otherwise to "SOUND".
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "DŹWIĘK";
        }
        else
        {
            text.text = "SOUND";
        }
    }
}
