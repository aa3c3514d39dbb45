/*
 * Lists the stored armours of one slot for picking, narrowed by the search text. The button opens
 * the skill chooser in buildcontent, and the name it picks is kept in filter. When this screen
 * returns, OnResume writes that name into the search box, whose TextChanged handler passes it to
 * the adapter. Tapping an armour hands it to the constructor's callback and then goes back.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using GearManagerforMHW.Adapter;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net;
using View = Android.Views.View;

namespace GearManagerforMHW.Fragments
{
    /// <summary>
    /// Screen for picking the armour of one slot, filtered by text or by a skill picked in the skill
    /// chooser; the chosen armour is handed back through the callback.
    /// </summary>
    public class ArmorChooserFragment : Fragment
    {
        private EditText searchView;
        private ArmorListAdapter adapter;
        private Slots slot;
        private Action<ArmorModel> action;
        /// <summary>
        /// The skill chooser sets this while this fragment sits on the back stack. It stays set, so
        /// every later resume writes it into the search box again, over any text typed since.
        /// </summary>
        private string filter;

        public ArmorChooserFragment(Slots slot, Action<ArmorModel> action)
        {
            this.slot = slot;
            this.action = action;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The decoration filter layout is reused here, and its remove button is hidden below.
            var view = inflater.Inflate(Resource.Layout.DecoFilterFragment, container, false);
            searchView = view.FindViewById<EditText>(Resource.Id.filter);
            var recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);
            recycler.SetLayoutManager(new LinearLayoutManager(Context));
            adapter = new ArmorListAdapter(new StorageManager().GetArmors(slot));
            recycler.SetAdapter(adapter);
            adapter.ArmorClick += Adapter_ArmorClick;
            searchView.TextChanged += SearchView_TextChanged;
            view.FindViewById<Button>(Resource.Id.button).Click += Button_Click;
            // An armour is always replaced, never removed.
            view.FindViewById<Button>(Resource.Id.remove).Visibility = ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.title).Text = "Select an armor";
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The skill picked in the skill chooser becomes the search text when this screen comes
            // back.
            if (!string.IsNullOrEmpty(filter))
            {
                // Setting the text raises SearchView_TextChanged, which filters the list.
                searchView.Text = filter;
            }
        }

        private void SearchView_TextChanged(object sender, TextChangedEventArgs e)
        {
            adapter.Filter = e.Text.ToString();
            // A RecyclerView redraws its rows only after the adapter is notified.
            adapter.NotifyDataSetChanged();
        }

        private void Button_Click(object sender, EventArgs e)
        {
            var fragment = new SkillChooserFragment(SetFilter, slot);
            (Context as AppCompatActivity).SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.buildcontent, fragment, nameof(SkillChooserFragment)).AddToBackStack(nameof(SkillChooserFragment))
                .CommitAllowingStateLoss();
        }

        private void SetFilter(string filterArg)
        {
            // The value is only stored here: this fragment's view is rebuilt in OnCreateView on
            // the way back, so the search box is filled in OnResume.
            filter = filterArg;
        }

        private void Adapter_ArmorClick(object sender, ArmorModel e)
        {
            // The callback runs before going back, so the editor already holds the armour when it
            // shows again.
            action(e);
            this.Activity.OnBackPressed();
        }
    }
}
