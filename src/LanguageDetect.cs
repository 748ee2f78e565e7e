/*
 * Returns the language code of the Android default locale, such as "pl", by calling
 * java.util.Locale through Unity's Java bridge.
 */
using UnityEngine;

public class LanguageDetect {

    public static string GetLanguage()
    {
        try
        {
            AndroidJavaClass java_util_Locale = new AndroidJavaClass("java.util.Locale");

            AndroidJavaObject locale = java_util_Locale.CallStatic<AndroidJavaObject>("getDefault");

            return locale.Call<string>("getLanguage");
        }
        catch (System.Exception)
        {
            // Any failure, such as running without Android, yields "Error"; since it is not "pl",
            // the labels here fall back to English.
            return "Error";
        }
        
    }
    
}
