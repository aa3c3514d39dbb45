// Stand-in for Android.Views and Android.Views.InputMethods (Xamarin.Android): the view tree
// that the app builds; the host shows it as text.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using AndroidStandIn;

namespace Android.Views
{
    /// <summary>
    /// Android's ViewStates also has Invisible, which this stub lacks.
    /// </summary>
    public enum ViewStates { Visible, Gone }

    public class View
    {
        public View(Context context, IAttributeSet attrs = null) => Context = context;

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        /// <summary>
        /// Always null here; Android gives the window's token while the view is attached.
        /// </summary>
        public IBinder WindowToken => null;
        public event EventHandler Click;

        internal ViewGroup Parent;
        internal Color? Background;
        internal bool Clickable => Click != null;

        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        public void SetBackgroundColor(Color color) => Background = color;

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>The line that the text screen shows for this view, or null.</summary>
        internal virtual string Describe() => null;

        public static View Inflate(Context context, int resource, ViewGroup root) =>
            new LayoutInflater(context).Inflate(resource, root, root != null);
    }

    public abstract class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        protected ViewGroup(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public void AddView(View child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        internal void RemoveView(View child)
        {
            child.Parent = null;
            Children.Remove(child);
        }

        public void RemoveAllViews()
        {
            Children.ForEach(child => child.Parent = null);
            Children.Clear();
        }

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }

    public class LayoutInflater
    {
        readonly Context context;

        internal LayoutInflater(Context context) => this.context = context;

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Package.Inflate(context, resource);
            if (!attachToRoot || root == null) return view;
            root.AddView(view);
            return root;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None }

    public class InputMethodManager
    {
        /// <summary>The text screen shows no soft keyboard, so there is none to hide.</summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}
