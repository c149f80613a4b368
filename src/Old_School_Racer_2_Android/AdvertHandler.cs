/*
 * Ad listener that, on its first ad load, has Activity1 recompute and apply the shared ad scale;
 * later loads skip this.
 */
using Android.Content;
using Android.Gms.Ads;

namespace Old_School_Racer_2_Android
{
    public class AdvertHandler : AdListener
    {
        private bool HaveSetScale = false;

        public override void OnAdLoaded()
        {            
            base.OnAdLoaded();
            if (!HaveSetScale)
            {
                Activity1.CalculateAdverScale();
                this.HaveSetScale = true;
            }
        }
    }
}
