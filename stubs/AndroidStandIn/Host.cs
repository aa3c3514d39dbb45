// The text-screen host of the Android stand-in, in place of a device: it loads the app's package
// (resources, layouts, manifest), runs the UI thread's loop, shows the activity's screen as text
// and carries out the commands tap, type and back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidStandIn
{
    /// <summary>The installed app: its Resource class, its layouts and its manifest.</summary>
    static class Package
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static Assembly assembly;
        static Type resource;
        static XElement manifest;

        internal static void Load(Assembly app)
        {
            assembly = app;
            resource = app.GetTypes().First(t => t.Name == "Resource" && !t.IsNested);
            using var stream = app.GetManifestResourceStream("AndroidManifest.xml");
            manifest = XElement.Load(stream);
        }

        internal static string Name => (string)manifest.Attribute("package");

        internal static int VersionCode => (int)manifest.Attribute(android + "versionCode");

        internal static string ResourceName(string kind, int value) =>
            resource.GetNestedType(kind).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == value)?.Name;

        internal static string IdName(int id) => ResourceName("Id", id);

        internal static View Inflate(Context context, int layout)
        {
            using var stream = assembly.GetManifestResourceStream($"layout/{ResourceName("Layout", layout)}.axml");
            return Create(context, XElement.Load(stream));
        }

        /// <summary>A plain name is a widget; a qualified one a bound Java name or the app's own view class.</summary>
        static View Create(Context context, XElement element)
        {
            var name = element.Name.LocalName;
            var stubs = typeof(View).Assembly;
            var type = name.Contains('.')
                ? stubs.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>()?.Name == name) ?? assembly.GetType(name, true)
                : stubs.GetType("Android.Widget." + name) ?? stubs.GetType("Android.Views." + name, true);
            var view = (View)type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }).Invoke(new object[] { context, null });
            var id = (string)element.Attribute(android + "id");
            if (id != null) view.Id = (int)resource.GetNestedType("Id").GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            var text = (string)element.Attribute(android + "text");
            if (text != null) ((TextView)view).Text = text;
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Create(context, child));
            return view;
        }
    }

    /// <summary>The UI thread: runs until no async void operation is pending and nothing is queued.</summary>
    class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int pending;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void OperationStarted() => Interlocked.Increment(ref pending);

        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        internal void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
                while (Volatile.Read(ref pending) > 0 || queue.Count > 0)
                    queue.Take()();
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }

    public class Host
    {
        readonly UiLoop loop = new UiLoop();

        /// <summary>Starts the activity with a data folder that keeps its preferences.</summary>
        public Host(Type activityType, string dataFolder)
        {
            Package.Load(activityType.Assembly);
            Directory.CreateDirectory(dataFolder);
            Context.DataFolder = dataFolder;
            Application.Context = new Context();
            Toast.Shown.Clear();
            Activity = (Activity)Activator.CreateInstance(activityType);
            loop.Run(Activity.Create);
        }

        public Activity Activity { get; }

        public bool Finished => Activity.Finished;

        /// <summary>The label, the visible views indented, the toasts since the last call, "finished".</summary>
        public string Screen()
        {
            var screen = new StringBuilder().AppendLine(Activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Label);
            foreach (var (view, depth) in Visible(Activity.Content, 1))
                if (view.Describe() is string line) screen.Append(' ', depth * 2).AppendLine(line);
            Toast.Shown.ForEach(toast => screen.AppendLine("toast: " + toast));
            Toast.Shown.Clear();
            if (Activity.Finished) screen.AppendLine("finished");
            return screen.ToString();
        }

        /// <summary>Carries out "tap TEXT [N]", "type ID TEXT" or "back", then shows the screen.</summary>
        public string Run(string command)
        {
            var words = command.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1] : "";
            var views = Visible(Activity.Content, 1).Select(v => v.View).ToList();
            switch (words[0])
            {
                case "tap":
                    var target = Tappable(views, argument);
                    if (target == null) return $"nothing to tap: {argument}\n";
                    loop.Run(target.PerformClick);
                    break;
                case "type":
                    var field = argument.Split(' ', 2);
                    var edit = views.OfType<EditText>().FirstOrDefault(e => Package.IdName(e.Id) == field[0]);
                    if (edit == null) return $"no edit field: {field[0]}\n";
                    loop.Run(() =>
                    {
                        Activity.Focus = edit;
                        edit.Text = field.Length > 1 ? field[1] : "";
                    });
                    break;
                case "back":
                    loop.Run(Activity.OnBackPressed);
                    break;
                default:
                    return $"unknown command: {command}\n";
            }
            return Screen();
        }

        /// <summary>The nearest view with a Click handler at or above the Nth view named TEXT.</summary>
        static View Tappable(List<View> views, string text)
        {
            var n = 1;
            var last = text.LastIndexOf(' ');
            if (!views.Any(v => Named(v, text)) && last > 0 && int.TryParse(text.Substring(last + 1), out var index))
            {
                n = index;
                text = text.Substring(0, last);
            }
            var view = views.Where(v => Named(v, text)).Skip(n - 1).FirstOrDefault();
            while (view != null && !view.Clickable) view = view.Parent;
            return view;
        }

        static bool Named(View view, string text) => (view as TextView)?.Text == text || Package.IdName(view.Id) == text;

        /// <summary>Gone views are skipped; a FrameLayout shows only its last child.</summary>
        static IEnumerable<(View View, int Depth)> Visible(View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return (view, depth);
            if (view is not ViewGroup group) yield break;
            // The app's own views (rows, slots, skills) indent what they hold.
            if (view.GetType().Assembly != typeof(View).Assembly) depth++;
            foreach (var child in group is FrameLayout ? group.Children.TakeLast(1) : group.Children)
                foreach (var item in Visible(child, depth))
                    yield return item;
        }
    }
}
