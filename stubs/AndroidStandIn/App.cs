// Stand-in for Android.App (Xamarin.Android): the activity attribute, activities and the
// application context.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidStandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        internal View Content;
        internal View Focus;
        internal bool Finished;

        internal void Create() => OnCreate(null);

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void SetContentView(int layoutResID) => Content = View.Inflate(this, layoutResID, null);

        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);

        public void Finish() => Finished = true;

        public PackageManager PackageManager => new PackageManager();

        public string PackageName => Package.Name;

        public View CurrentFocus => Focus;

        /// <summary>
        /// Back only finishes the activity here, while Android's Activity first pops its fragment
        /// back stack and finishes only once that is empty.
        /// </summary>
        public virtual void OnBackPressed() => Finish();
    }
}
