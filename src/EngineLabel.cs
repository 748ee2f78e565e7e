/*
 * Shows the engine level stored through PlayerPrefsManager on the attached Text, re-reading it
 * every frame so a change appears without reloading the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class EngineLabel : MonoBehaviour {

    Text text;
    string lang;

	void Awake () {
        text = GetComponent<Text>();
    }

    void Start () {
        lang = LanguageDetect.GetLanguage();
    }
	
    void Update () {
        if (lang == "pl") {
            text.text = "Silnik " + PlayerPrefsManager.GetEngineLevel();
        } else {
            text.text = "Engine " + PlayerPrefsManager.GetEngineLevel();
        }
    }
}
