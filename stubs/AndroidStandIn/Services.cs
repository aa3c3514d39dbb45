// Plain stand-ins for Google Mobile Ads and Firebase Analytics: no service is reached. A loaded
// ad shows as a placeholder; analytics events go to the host's log (standard error).
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Gms.Ads
{
    [Register("com.google.android.gms.ads.AdView")]
    public class AdView : View
    {
        bool loaded;

        public AdView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public void LoadAd(AdRequest request) => loaded = true;

        internal override string Describe() => loaded ? "(ad)" : null;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode) { }
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        public void LogEvent(string name, Bundle parameters) => Console.Error.WriteLine($"analytics: {name} {parameters}".TrimEnd());
    }
}
