/*
 * Wraps a Google Mobile Ads AdView whose position is given in a 1280x720 reference space and
 * scaled to the device. The static CalculateScale records device-to-reference ratios from the
 * display metrics. The constructor multiplies its position by those ratios, so CalculateScale must
 * run first. CalcluateScale then derives one shared AdScale from a given ad so that it fits before
 * the right screen edge, and SetScale applies that value to an instance.
 */
using System;
using System.Runtime;
using Android.Runtime;
using Android.Gms.Ads;
using Android.Gms.Ads.Doubleclick;
using Android.Content;
using Android.Views;
using RenleNex_2_The_Rise_Of_The;

namespace Old_School_Racer_2_Android
{
    public class MyAdClass
    {
        private static float scaleX = 1f;
        private static float scaleY = 1f;

        private static bool CalculatedScale = false;

        private static float MasterDensityX = 213f;
        private static float MasterDensityY = 213f;

        private static float DensityX;
        private static float DensityY;

        public AdView ad = null;

        private static float _deviceWidth;

        private static float AdScale = 0.5f;

        public static float Scale_X
        {
            get { return scaleX; }
        }
        public static float Scale_Y
        {
            get { return scaleY; }
        }

        public static void CalculateScale(Activity1 activity, float currwidth, float currheight)
        {
            Android.Util.DisplayMetrics display = activity.Resources.DisplayMetrics;

            DensityX = display.Xdpi;
            DensityY = display.Ydpi;

            float realWidth = 1f;
            float realHeight = 1f;

            // Width is always taken as the longer side, so a display reported in portrait is
            // swapped to landscape to match the game.
            if (display.WidthPixels < display.HeightPixels)
            {
                realWidth = display.HeightPixels;
                realHeight = display.WidthPixels;
            }
            else
            {
                realWidth = display.WidthPixels;
                realHeight = display.HeightPixels;
            }

            scaleX = realWidth / currwidth;
            scaleY = realHeight / currheight;

            _deviceWidth = realWidth;
        }

        public MyAdClass(Context con, AdSize size, float x, float y, String adid, bool enabled)
        {
            ad = new AdView(con);

            ad.AdSize = size;
            ad.AdUnitId = adid;

            ad.LayoutDirection = LayoutDirection.Rtl;

            ad.SetX(x * scaleX);
            ad.SetY(y * scaleY);

            AdRequest requestbuilder = new AdRequest.Builder().Build();
            ad.LoadAd(requestbuilder);
            
            if(!enabled)
            {
                Hide();
            }

            // Applies the current static AdScale, which is 0.5 until CalcluateScale sets it.
            SetScale();
        }

        public static void CalcluateScale(MyAdClass _ad)
        {
            // Space between the ad's left edge and the device's right edge. For example, device
            // width 1920, ad X 1600 and ad width 640 leave 320, so AdScale becomes 0.5.
            float f = _deviceWidth - (int)_ad.ad.GetX();

            if (f < _ad.ad.Width)
            {                
                AdScale = f / _ad.ad.Width;                
            }
            else
            {
                AdScale = 1f;
            }
        }

        public void Show()
        {
            ad.Visibility = ViewStates.Visible;
        }

        public void SetScale()
        {
            ad.ScaleX = AdScale;
            ad.ScaleY = AdScale;
        }

        public bool IsVisible()
        {
            if (ad.Visibility == ViewStates.Visible)
            {
                return true;
            }
            return false;
        }

        public void Hide()
        {
            ad.Visibility = ViewStates.Gone;
        }

        public void AttachToLayout(ref Android.Widget.RelativeLayout view, Android.App.Activity activity)
        {
            // Index 0 makes the ad the first child, so it is drawn beneath the layout's other
            // children.
            view.AddView(ad, 0);
        }
    }
}
