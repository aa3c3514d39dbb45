// Stand-in for small parts of the Android API (Xamarin.Android): Android.OS, Android.Util,
// Android.Graphics, Android.Text and Android.Runtime, with the members that the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void PutString(string key, string value) => values[key] = value;

        public override string ToString() => string.Join(", ", values.Select(v => v.Key + "=" + v.Value));
    }

    public interface IBinder { }
}

namespace Android.Util
{
    public interface IAttributeSet { }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Black => new Color(0, 0, 0);
        public static Color Red => new Color(255, 0, 0);
        public static Color LightGray => new Color(211, 211, 211);
        public static Color Transparent => new Color(0, 0, 0, 0);
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text) => Text = text;

        public string Text { get; }
    }
}

namespace Android.Runtime
{
    /// <summary>The Java name of a bound type; layouts name such views by it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) => Name = name;

        public string Name { get; }
    }
}
