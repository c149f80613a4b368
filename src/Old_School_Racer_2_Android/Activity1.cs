/*
 * Android launcher activity that hosts the game and offers static helpers for the store page, the
 * website and sharing. OnCreate stores the instance in a static field and computes screen scale
 * factors against a 1280x720 reference. It then inflates the Main layout, adds the Game1 view to
 * it and starts the game loop. The static helpers start intents through that stored instance, so
 * they depend on OnCreate having run. CalculateAdverScale derives one ad scale from the right
 * in-game menu ad and applies it to three slots in the shared Ads dictionary.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Gms.Ads;
using RenleNex_2_The_Rise_Of_The;
using Microsoft.Xna.Framework;

namespace Old_School_Racer_2_Android
{
    [Activity(MainLauncher = true, Label = "Old School Racer 2 Pro", Icon = "@drawable/iconpro", Theme = "@style/Theme.Splash", AlwaysRetainTaskState = true, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance, ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Keyboard)]
    public class Activity1 : AndroidGameActivity
    {
        /// <summary>
        /// Assigned in OnCreate. The static helpers dereference it, so calling them before then
        /// throws NullReferenceException.
        /// </summary>
        private static Activity This;

        public static Dictionary<AdTypes, MyAdClass> Ads = new Dictionary<AdTypes, MyAdClass>();

        public static void RateMe()
        {
            String url = "https://play.google.com/store/apps/details?id=zalnetogames.osr2pro";
            This.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
        }

        /// <summary>
        /// The scale comes from the InGameMenuRight ad only, and it must be computed before the
        /// three SetScale calls read it. Each key must exist in Ads, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public static void CalculateAdverScale()
        {
            MyAdClass.CalcluateScale(Ads[AdTypes.InGameMenuRight]);

            Ads[AdTypes.MainGame].SetScale();
            Ads[AdTypes.InGameMenuLeft].SetScale();
            Ads[AdTypes.InGameMenuRight].SetScale();
        }

        public static void ShowWebsite()
        {
            var uri = Android.Net.Uri.Parse("http://www.zalnetogames.example");
            var intent = new Intent(Intent.ActionView, uri);

            This.StartActivity(intent);
        }

        public static void ShareMe()
        {
            Intent sharingIntent = new Intent(Intent.ActionSend);
            sharingIntent.SetType("text/plain");

            sharingIntent.PutExtra(Intent.ExtraText, "Check out OSR2 for android");
            sharingIntent.PutExtra(Intent.ExtraSubject, "Hey there all you dirt bike fans Check out Old School Racer 2 for some awsome 2D dirt bike fun.\nhttps://play.google.com/store/apps/details?id=zalnetogames.osr2pro");
            This.StartActivity(Intent.CreateChooser(sharingIntent, "Share Using"));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            This = this;

            // Runs before the game is created, so the factors MyAdClass multiplies ad positions by
            // fit this device. For example, a 1920x1080 screen gives 1.5 on both axes.
            MyAdClass.CalculateScale(this, 1280f, 720f);
            this.SetContentView(Resource.Layout.Main);

            var g = new Game1();

            Android.Widget.RelativeLayout layout = this.FindViewById<Android.Widget.RelativeLayout>(Resource.Id.main);
            // Game1 supplies its drawing surface as a View through its service container, and
            // adding it to the main RelativeLayout is what puts the game on screen.
            layout.AddView(g.Services.GetService(typeof(View)) as View);

            g.Run();
        }

        public static void ShowAd()
        {
        }

        public static void HideAd()
        {
        }
    }
}
