// Stand-in for Android's Android.App (Activity, ActivityAttribute) and the host's entry point, written from the calls in src/Old_School_Racer_2_Android.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// The host's start: as Android does for the launcher activity, it creates Activity1 and runs
    /// its OnCreate, which runs the game until its window closes.
    /// </summary>
    public static class ActivityThread
    {
        public static void Main()
        {
            // A first launch has no saved state, so the bundle is null.
            new Old_School_Racer_2_Android.Activity1().PerformCreate(null);
        }
    }

    public class Activity : Context
    {
        private View contentView;

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// The app's one layout (Resources/layout/Main.axml) is a RelativeLayout, so that is what
        /// is inflated.
        /// </summary>
        public void SetContentView(int layoutResID)
        {
            contentView = new RelativeLayout(this);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return contentView as T;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }
}
