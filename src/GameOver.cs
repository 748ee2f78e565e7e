/*
 * Sets the attached Text to "KONIEC" when the device language is "pl", otherwise to "GAME OVER".
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "KONIEC";
        }
        else
        {
            text.text = "GAME OVER";
        }
    }
}
