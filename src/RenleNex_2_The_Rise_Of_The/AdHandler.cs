/*
 * Static ad-control entry points that the game calls at screen transitions. As shown, IsAdsEnabled
 * returns false, IsAdVisible returns false for every type, and the transition and hide calls do
 * nothing.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Old_School_Racer_2_Android;
using Android.Content;
using Android.Widget;

namespace RenleNex_2_The_Rise_Of_The
{
    public class AdHandler
    {
        /// <summary>
        /// Not assigned anywhere in this class, so it stays false.
        /// </summary>
        private static bool Ads_Enabled = false;
        public static bool IsAdsEnabled
        {
            get
            {
                return Ads_Enabled;
            }
        }

        static AdHandler()
        {           
        }

        public static void TransistionToGame()
        {
        }

        public static void HideAllAds()
        {
        }

        public static bool IsAdVisible(AdTypes type)
        {
            return false;
        }   

        public static void TransitionToMenu()
        {
        }

        public static void TransitionToMainMenu()
        {
        }
    }
}
