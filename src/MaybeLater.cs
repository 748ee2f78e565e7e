/*
 * Sets the attached Text to "Może później" when the device language is "pl", otherwise to "Maybe
 * later".
 */
using UnityEngine;
using UnityEngine.UI;

public class MaybeLater : MonoBehaviour {

    Text text;

    void Start()
    {
        text = GetComponent<Text>();

        string lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            text.text = "Może później";
        }
        else
        {
            text.text = "Maybe later";
        }
    }
}
