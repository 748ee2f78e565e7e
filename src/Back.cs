/*
 * Sets the attached Text to "Powrót" when the device language is "pl", otherwise to "Back".
 */
using UnityEngine;
using UnityEngine.UI;

public class Back : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "Powrót";
        }
        else
        {
            text.text = "Back";
        }
    }
}
