// Stand-in for Google Mobile Ads (Android.Gms.Ads): an AdView never loads an ad.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdSize
    {
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded()
        {
        }
    }

    public class AdView : View
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        /// <summary>There is no ad service here: the request is dropped and no ad ever loads.</summary>
        public void LoadAd(AdRequest request)
        {
        }
    }
}

namespace Android.Gms.Ads.Doubleclick
{
}
