// Stand-in for the Android phone behind Unity's AndroidJavaClass and AndroidJavaObject: the default
// locale (the machine's current culture, which LANG sets), share intents and the activity that starts
// them. Any other Java class throws, as it would off a phone.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string _message) : base(_message)
        {
        }
    }

    public class AndroidJavaObject
    {
        private static readonly string[] known = { "java.util.Locale", "android.content.Intent", "com.unity3d.player.UnityPlayer", "android.app.Activity" };

        private readonly string className;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The constructor arguments are ignored here and only the four listed names are accepted,
        /// whereas Unity passes arguments to the Java constructor and accepts any class on the
        /// phone.
        /// </summary>
        public AndroidJavaObject(string _className, params object[] _args)
        {
            if (Array.IndexOf(known, _className) < 0)
            {
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + _className);
            }
            className = _className;
        }

        public T Call<T>(string _methodName, params object[] _args) => (T)Invoke(_methodName, _args);
        public void Call(string _methodName, params object[] _args) => Invoke(_methodName, _args);
        public T CallStatic<T>(string _methodName, params object[] _args) => (T)Invoke(_methodName, _args);
        public T GetStatic<T>(string _fieldName) => (T)Invoke(_fieldName, null);

        /// <summary>
        /// Members outside this list throw NoSuchMethodError here, while Unity forwards any call to
        /// Java; static and instance calls are not told apart.
        /// </summary>
        private object Invoke(string _member, object[] _args)
        {
            switch (className + "." + _member)
            {
                case "java.util.Locale.getDefault":
                    return new AndroidJavaObject("java.util.Locale");
                case "java.util.Locale.getLanguage":
                    return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                case "android.content.Intent.ACTION_SEND":
                    return "android.intent.action.SEND";
                case "android.content.Intent.EXTRA_TEXT":
                    return "android.intent.extra.TEXT";
                case "android.content.Intent.setAction":
                case "android.content.Intent.setType":
                    values[_member] = _args[0];
                    return this;
                case "android.content.Intent.putExtra":
                    values[(string)_args[0]] = _args[1];
                    return this;
                case "android.content.Intent.createChooser":
                    AndroidJavaObject chooser = new AndroidJavaObject("android.content.Intent");
                    chooser.values["intent"] = _args[0];
                    chooser.values["title"] = _args[1];
                    return chooser;
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.startActivity":
                    AndroidJavaObject intent = (AndroidJavaObject)((AndroidJavaObject)_args[0]).values["intent"];
                    Console.WriteLine("[share] chooser \"" + ((AndroidJavaObject)_args[0]).values["title"] + "\", " + intent.values["setAction"] + ", "
                        + intent.values["setType"] + ": " + intent.values["android.intent.extra.TEXT"]);
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + _member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string _className) : base(_className)
        {
        }
    }
}
