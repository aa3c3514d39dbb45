/*
 * Shows the ArmorSelectorActivity layout and adds no behavior of its own beyond inflating it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using GearManagerforMHW.Fragments;

namespace GearManagerforMHW.Activities
{
    [Activity(Label = "ArmorSelectorActivity")]
    public class ArmorSelectorActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The base call comes first so the activity is initialized before its content view is
            // set.
            SetContentView(Resource.Layout.ArmorSelectorActivity);
        }
    }
}
