/*
 * Lets the user pick a decoration of one size level, or clear the slot, and reports the result
 * through a callback. The list comes from StorageManager.GetDecorations(level), and typing in the
 * search box narrows it. The callback receives the stored slot index, and then the screen closes
 * with a back press. The filter button opens SkillChooserFragment, which is handed SetFilter. That
 * fragment writes the shared filter field through SetFilter. When this fragment resumes, OnResume
 * copies filter into the search box, and the resulting text change filters the list.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GearManagerforMHW.Adapter;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net;
using View = Android.Views.View;

namespace GearManagerforMHW.Fragments
{
    public class DecorationChooserFragment : Fragment
    {
        private EditText searchView;
        private RecyclerView recycler;
        private TextView title;
        private Button button;
        private Button removeDecoration;
        private DecorationListAdapter adapter;
        /// <summary>
        /// Size level passed to GetDecorations, so only decorations of that level are listed.
        /// </summary>
        private int level;
        /// <summary>
        /// Slot position stamped onto every result, so the receiver knows which slot to change.
        /// </summary>
        private int index;
        private Action<DecorationJoined> action;
        /// <summary>
        /// Stays null until SetFilter runs, and is reapplied to the search box on each resume.
        /// </summary>
        private string filter;

        public DecorationChooserFragment(int level, int index, Action<DecorationJoined> action)
        {
            this.level = level;
            this.index = index;
            this.action = action;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.DecoFilterFragment, container, false);
            searchView = view.FindViewById<EditText>(Resource.Id.filter);
            recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);
            title = view.FindViewById<TextView>(Resource.Id.title);
            button = view.FindViewById<Button>(Resource.Id.button);
            removeDecoration = view.FindViewById<Button>(Resource.Id.remove);

            // A grid with one column lays the items out as a plain vertical list.
            LinearLayoutManager recyclerLayoutManager = new GridLayoutManager(Context, 1);
            recycler.SetLayoutManager(recyclerLayoutManager);
            var decoJoined = new StorageManager().GetDecorations(level); 
            adapter = new DecorationListAdapter(decoJoined); // Create adapter  
            recycler.SetAdapter(adapter);
            // Handlers are attached to the widgets just inflated, so each rebuilt view gets its
            // own subscriptions.
            adapter.DecoClick += Adapter_DecoClick;
            searchView.TextChanged += SearchView_TextChanged;
            button.Click += Button_Click;
            removeDecoration.Click += RemoveDecoration_Click;
            title.Text = "Select a decoration";
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Setting Text raises TextChanged, which runs SearchView_TextChanged and filters the
            // adapter; an empty or null filter leaves the box untouched.
            if (!string.IsNullOrEmpty(filter))
            {
                searchView.Text = filter;
            }
        }

        private void SearchView_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each keystroke replaces the adapter's filter string and redraws the whole list.
            adapter.Filter = e.Text.ToString();
            adapter.NotifyDataSetChanged();
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // SetFilter lets the skill chooser hand back a filter string. CommitAllowingStateLoss
            // commits even after the activity has saved its state, so the transaction can be lost
            // on restore. The back stack entry lets a back press return here.
            var fragment = new SkillChooserFragment(SetFilter, Slots.Decoration);
            (Context as AppCompatActivity).SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.buildcontent, fragment, "SkillChooserFragment").AddToBackStack("SkillChooserFragment")
                .CommitAllowingStateLoss();
        }

        private void SetFilter(string filterArg)
        {
            filter = filterArg;
        }

        private void Adapter_DecoClick(object sender, DecorationJoined e)
        {
            // A failure to hide the keyboard is only logged, so the selection still goes through.
            try
            {
                var view = this.Activity.CurrentFocus;
                if (view != null)
                {
                    var imm = (InputMethodManager)this.Activity.GetSystemService(Android.Content.Context.InputMethodService);
                    imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
                }
            }
            catch (System.Exception)
            {
                MainActivity.firebaseAnalytics.LogEvent("CLOSE_KEYBOARD_FAILURE", null);
            }
            var selectedItemParams = new Bundle();
            selectedItemParams.PutString("item_name", e.DecorationName);
            MainActivity.firebaseAnalytics.LogEvent("SELECTED_DECORATION", selectedItemParams);

            // The clicked item is changed in place to carry this slot's index before it is handed
            // on.
            e.Index = index;
            // The callback runs before the back press, so the caller has the result before this
            // fragment leaves.
            action(e);
            this.Activity.OnBackPressed();
        }

        private void RemoveDecoration_Click(object sender, EventArgs e)
        {
            try
            {
                var view = this.Activity.CurrentFocus;
                if (view != null)
                {
                    var imm = (InputMethodManager)this.Activity.GetSystemService(Android.Content.Context.InputMethodService);
                    imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
                }
            }
            catch (System.Exception)
            {
                MainActivity.firebaseAnalytics.LogEvent("CLOSE_KEYBOARD_FAILURE", null);
            }

            // DecorationId -1 marks the slot as cleared; name and skill stay null and size stays
            // 0.
            action(new DecorationJoined()
            {
                Index = this.index,
                DecorationId = -1
            });
            this.Activity.OnBackPressed();
        }
    }
}
