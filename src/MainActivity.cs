/*
 * Startup screen that shows a banner ad, fetches a remote configuration and decides whether the
 * app may continue. Init compares the config's app version with the installed version code, and
 * its database version with the locally stored one. A new database is downloaded and saved only
 * when those database versions differ. If the config cannot be fetched, a previously saved
 * database (version above zero) lets the app continue without update checks; otherwise the
 * activity shows a toast and closes. Every successful path ends in OpenMainSection, which loads
 * the stored database before showing the build list fragment.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Gms.Ads;
using GearManagerforMHW.Net;
using GearManagerforMHW.Services;
using GearManagerforMHW.Model;
using GearManagerforMHW.Fragments;
using Firebase.Analytics;

namespace GearManagerforMHW
{
    [Activity(Label = "Gear Manager for MH:W", MainLauncher = true, Icon = "@mipmap/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : AppCompatActivity
    {
        private AdView adView;
        /// <summary>
        /// Public and static so other code can log events; it is assigned in OnCreate, so it stays
        /// null until this activity has been created.
        /// </summary>
        public static FirebaseAnalytics firebaseAnalytics;
        StorageManager storageManager = new StorageManager();
        DatabaseService databaseService = new DatabaseService();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            firebaseAnalytics = FirebaseAnalytics.GetInstance(this);

            SetContentView(Resource.Layout.activity_main);

            adView = FindViewById<AdView>(Resource.Id.adView);
            MobileAds.Initialize(this, "ca-app-pub-0000000000000000~0000000000");
            var adRequestBuilder = new AdRequest.Builder();
            AdRequest adRequest = adRequestBuilder.Build();
            adView.LoadAd(adRequest);

            Init();
        }

        /// <summary>
        /// Because this is async void, the caller cannot observe exceptions from the awaited calls,
        /// and OnCreate returns before the config arrives.
        /// </summary>
        async void Init()
        {
            ConfigService configService = new ConfigService();
            ConfigModel config = await configService.Get();

            if (config == null)
            {
                // A positive stored version means a database was saved earlier, so the app runs
                // offline on it.
                if (storageManager.DatabaseVersion > 0)
                {
                    OpenMainSection();
                }
                else
                {
                    firebaseAnalytics.LogEvent("ERROR_CONF_FILE", null);
                    ExitWithError("Error while downloading configuration file");
                }
                return;
            }
            if (NeedsUpdate(config))
            {
                firebaseAnalytics.LogEvent("ERROR_NEED_UPDATE", null);
                ExitWithError("Your version of the application is obsolete!\nDownload the newer version on the Google Play Store!");
                return;
            }
            if (NeedsNewDb(config))
            {
                DatabaseModel db = await databaseService.Get();
                if (db == null)
                {
                    firebaseAnalytics.LogEvent("ERROR_DOWNLOADING_DB", null);
                    ExitWithError("Error while downloading database!");
                    return;
                }
                // Storing config.DbVersion makes NeedsNewDb return false on the next launch while
                // the remote version stays the same.
                storageManager.SaveDatabase(db, config.DbVersion);
            }
            OpenMainSection();
        }

        private void ExitWithError(string s)
        {
            Toast toast = Toast.MakeText(this, s, ToastLength.Long);
            toast.Show();
            Finish();
        }

        private bool NeedsUpdate(ConfigModel config)
        {
            if (config == null)
            {
                return false;
            }
            Android.Content.PM.PackageInfo info = PackageManager.GetPackageInfo(PackageName, 0);
            int versionCode = info.VersionCode;
            // For example, a config AppVersion of 12 against an installed version code of 11
            // returns true, and Init exits.
            return config.AppVersion > versionCode;
        }

        private bool NeedsNewDb(ConfigModel config)
        {
            if (config == null)
            {
                return false;
            }
            // This checks for inequality, not greater-than, so a lower remote version (stored 5,
            // remote 4) also triggers a download.
            return storageManager.DatabaseVersion != config.DbVersion;
        }

        private void OpenMainSection()
        {
            storageManager.LoadDatabase();
            BuildListFragment fragment = new BuildListFragment();
            // This uses CommitAllowingStateLoss because it can run after an await, when the
            // activity's state may already have been saved.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.lyContainer, fragment, "BuildListFragment").CommitAllowingStateLoss();
        }
    }
}
