/*
 * Shows the saved highscore after a Polish or English prefix; the language is read once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayHigscore : MonoBehaviour {

    Text highscoreText;
    string lang;

    void Start()
    {
        highscoreText = GetComponent<Text>();
        lang = LanguageDetect.GetLanguage();
    }

    /// <summary>
    /// The text is rebuilt every frame, so a highscore saved during play appears without reloading
    /// the scene.
    /// </summary>
    void Update()
    {
        if (lang == "pl")
        {
            highscoreText.text = "Rekord: " + PlayerPrefsManager.GetHighscore().ToString();
        }
        else
        {
            highscoreText.text = "Highscore: " + PlayerPrefsManager.GetHighscore().ToString();
        }
    }
}
