// Stand-in for Android.Content and Android.Content.PM (Xamarin.Android): contexts, shared
// preferences kept in a file of the host's data folder, and the installed package's version.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.Views.InputMethods;
using AndroidStandIn;

namespace Android.Content
{
    public enum FileCreationMode { Private }

    public class Context
    {
        public const string InputMethodService = "input_method";
        internal static string DataFolder;
        static readonly Dictionary<string, SharedPreferences> opened = new Dictionary<string, SharedPreferences>();

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            var path = Path.Combine(DataFolder, name + ".json");
            if (!opened.TryGetValue(path, out var preferences))
                opened[path] = preferences = new SharedPreferences(path);
            return preferences;
        }

        /// <summary>
        /// Any name but the input method gives null here, while Android returns the matching system
        /// service.
        /// </summary>
        public object GetSystemService(string name) => name == InputMethodService ? new InputMethodManager() : null;
    }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    /// <summary>Values are kept as text; an edit is seen only once it is committed.</summary>
    class SharedPreferences : ISharedPreferences
    {
        readonly string path;
        readonly Dictionary<string, string> values;

        internal SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        /// <summary>
        /// Values are kept as text, so GetInt on a string key parses it, where Android throws
        /// ClassCastException on any type mismatch.
        /// </summary>
        public int GetInt(string key, int defValue) => values.TryGetValue(key, out var v) ? int.Parse(v) : defValue;

        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) ? bool.Parse(v) : defValue;

        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) ? v : defValue;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences preferences;
            readonly Dictionary<string, string> changes = new Dictionary<string, string>();

            internal Editor(SharedPreferences preferences) => this.preferences = preferences;

            public ISharedPreferencesEditor PutInt(string key, int value) => PutString(key, value.ToString());

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => PutString(key, value.ToString());

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes[key] = value;
                return this;
            }

            public bool Commit()
            {
                foreach (var change in changes)
                    preferences.values[change.Key] = change.Value;
                File.WriteAllText(preferences.path, JsonSerializer.Serialize(preferences.values));
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    /// <summary>
    /// The package name passed to GetPackageInfo is ignored and the app's own version is always
    /// given, while Android throws NameNotFoundException for a package that is not installed.
    /// </summary>
    public class PackageManager
    {
        /// <summary>The installed app's version, from its AndroidManifest.xml.</summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo { VersionCode = Package.VersionCode };
    }

    public class PackageInfo
    {
        public int VersionCode { get; internal set; }
    }
}
