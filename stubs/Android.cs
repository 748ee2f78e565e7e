// Stand-in for the Android Java bridge on a device: it knows only the Java classes the game names.
// The device language comes from the LANG environment variable, and a started activity is written
// to the output. Any other class throws, as a missing Java class does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            if (!new[] { "java.util.Locale", "android.content.Intent", "com.unity3d.player.UnityPlayer", "android.app.Activity" }.Contains(className))
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        public T GetStatic<T>(string fieldName) => (T)Invoke(fieldName, new object[0]);

        object Invoke(string member, object[] args)
        {
            switch (className + "." + member)
            {
                case "java.util.Locale.getDefault":
                    return new AndroidJavaObject("java.util.Locale");
                case "java.util.Locale.getLanguage":
                    string lang = Environment.GetEnvironmentVariable("LANG");
                    if (string.IsNullOrEmpty(lang))
                        throw new Exception("java.lang.NullPointerException: no device language");
                    return lang.Split('_', '.')[0].ToLowerInvariant();
                case "android.content.Intent.ACTION_SEND":
                    return "android.intent.action.SEND";
                case "android.content.Intent.EXTRA_TEXT":
                    return "android.intent.extra.TEXT";
                case "android.content.Intent.setAction":
                case "android.content.Intent.setType":
                    fields[member.Substring(3).ToLowerInvariant()] = args[0];
                    return this;
                case "android.content.Intent.putExtra":
                    fields[(string)args[0]] = args[1];
                    return this;
                case "android.content.Intent.createChooser":
                    var chooser = new AndroidJavaObject("android.content.Intent");
                    chooser.fields["title"] = args[1];
                    chooser.fields["intent"] = args[0];
                    return chooser;
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.startActivity":
                    var started = (AndroidJavaObject)args[0];
                    var intent = (AndroidJavaObject)started.fields["intent"];
                    Engine.Output($"share: chooser \"{started.fields["title"]}\", action {intent.fields["action"]}, type {intent.fields["type"]}, text: {intent.fields["android.intent.extra.TEXT"]}");
                    return null;
                default:
                    throw new Exception($"java.lang.NoSuchMethodError: {className}.{member}");
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
