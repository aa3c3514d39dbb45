// Stand-in for Android.Widget (Xamarin.Android): the widgets that the app's layouts and code use,
// each with the line that the host's text screen shows for it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using AndroidStandIn;

namespace Android.Widget
{
    public class TextView : View
    {
        string text;
        Color? textColor;

        public TextView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public string Text
        {
            get => text;
            set
            {
                text = value;
                OnTextChanged();
            }
        }

        public void SetTextColor(Color color) => textColor = color;

        internal virtual void OnTextChanged() { }

        internal override string Describe() =>
            string.IsNullOrEmpty(Text) ? null : Text + (textColor is Color c ? $" (colour {c.R},{c.G},{c.B})" : "");
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        internal override void OnTextChanged() => TextChanged?.Invoke(this, new TextChangedEventArgs(Text));

        internal override string Describe() => $"{{{Package.IdName(Id)}: {Text}}}";
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        internal override string Describe() => $"[{Text}]";
    }

    public class ImageView : View
    {
        int resource;

        public ImageView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public void SetImageResource(int resId) => resource = resId;

        internal override string Describe() => $"(image {(resource != 0 ? Package.ResourceName("Drawable", resource) : Package.IdName(Id))})";
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    /// <summary>Its children stand on top of each other: only the last one is seen.</summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        /// <summary>
        /// The style attribute and resource are ignored; Android applies them to the layout.
        /// </summary>
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes = 0) : base(context, attrs) { }
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        internal static readonly List<string> Shown = new List<string>();
        string text;

        /// <summary>
        /// Context and duration are ignored, and Show only adds the text to Shown instead of
        /// putting a toast on screen as Android does.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Shown.Add(text);
    }
}
