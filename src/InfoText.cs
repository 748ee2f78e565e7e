/*
 * Fills the attached Text with a request for feedback, bug reports and translation help, in Polish
 * when the device language is "pl" and in English for any other value, including a failed lookup.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoText : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "Jeżeli masz sugestie odnośnie gry lub znajdziesz błąd lub chciałbyś pomóc w tłumaczeniu tej gry na inny język napisz do mnie.";
        }
        else
        {
            text.text = "If you have suggestions for the game or you find a bug or would like to help translate this game into another language please email me.";
        }
    }
}
