using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using GearManagerforMHW.Adapter;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net;
using View = Android.Views.View;

namespace GearManagerforMHW.Fragments
{
    /// <summary>
    /// Screen for picking a skill to filter by: every skill for decorations, else the skills of the
    /// slot's armours. The picked skill's name is handed back through the callback.
    /// </summary>
    public class SkillChooserFragment : Fragment
    {
        private Action<string> action;
        private Slots slot;

        public SkillChooserFragment(Action<string> action, Slots slot)
        {
            this.action = action;
            this.slot = slot;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.SkillChooserFragment, container, false);
            var recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);
            recycler.SetLayoutManager(new LinearLayoutManager(Context));
            var adapter = new SkillListAdapter(new StorageManager().GetSkillsList(slot));
            recycler.SetAdapter(adapter);
            adapter.SkillClick += Adapter_SkillClick;
            return view;
        }

        private void Adapter_SkillClick(object sender, SkillModel e)
        {
            action(e.Name);
            this.Activity.OnBackPressed();
        }
    }
}
