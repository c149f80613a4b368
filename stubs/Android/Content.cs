// Stand-in for Android's Context, Intent, Resources and DisplayMetrics: a 1280x720 landscape display, and StartActivity prints the intent.
using System;
using System.Collections.Generic;
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        public Resources Resources { get; } = new Resources();

        /// <summary>
        /// Nothing here can open a store page, website or share sheet, so the intent is printed to
        /// standard output to show where it would go.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Console.WriteLine("StartActivity: " + intent);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        private string action;
        private Android.Net.Uri data;
        private string type;
        private Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(string action)
        {
            this.action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            this.action = action;
            data = uri;
        }

        public Intent SetType(string type)
        {
            this.type = type;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        /// <summary>
        /// As on Android: a chooser intent carrying the target intent and the title as extras.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            Intent chooser = new Intent(ActionChooser);
            chooser.extras[ExtraTitle] = title;
            chooser.extras[ExtraIntent] = target;
            return chooser;
        }

        public override string ToString()
        {
            string s = "Intent { act=" + action;
            if (data != null) s += " dat=" + data;
            if (type != null) s += " typ=" + type;
            foreach (KeyValuePair<string, object> e in extras)
                s += " " + e.Key + "=" + (e.Value is string ? "\"" + e.Value + "\"" : e.Value);
            return s + " }";
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        /// <summary>
        /// The display: 1280x720 pixels, landscape, at Android's default density.
        /// </summary>
        public Android.Util.DisplayMetrics DisplayMetrics { get; } =
            new Android.Util.DisplayMetrics { WidthPixels = 1280, HeightPixels = 720, Xdpi = 160f, Ydpi = 160f };
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { SingleInstance = 3 }

    public enum ScreenOrientation { SensorLandscape = 6 }

    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private string uriString;

        public static Uri Parse(string uriString)
        {
            return new Uri { uriString = uriString };
        }

        public override string ToString()
        {
            return uriString;
        }
    }
}

namespace Android.OS
{
    /// <summary>Saved instance state; a first launch has none.</summary>
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
}
