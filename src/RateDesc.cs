/*
 * Puts a fixed request to rate the game into the attached Text, choosing Polish or English from
 * the language detected once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateDesc : MonoBehaviour {

    Text text;
    string lang;

	void Awake () {
        text = GetComponent<Text>();
    }

    void Start () {
        lang = LanguageDetect.GetLanguage();
    }

    /// <summary>
    /// The same string is reassigned every frame, but lang is read only once in Start, so a later
    /// language change is not picked up by this component.
    /// </summary>
    void Update () {
        if (lang == "pl") {
            text.text = "Jeśli spodobała Ci się ta gra, proszę poświęć jedną minutę i oceń ją na pięć gwiazdek (i jeśli masz ochotę napisz pozytywny komentarz) w Sklepie Google Play. Będzie to bardzo pomocne dla mnie jako początkującego programisty :)\nDziękuję";
        } else {
            text.text = "If you like playing this game please take one minute and rate it five stars (and if you have the desire write a positive comment) in Google Play Store. It would be very helpful for me as a young game developer :)\nThank you.";
        }
    }
}
