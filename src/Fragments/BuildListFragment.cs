using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GearManagerforMHW.Adapter;
using GearManagerforMHW.Net;
using GearManagerforMHW.Net.Models;
using View = Android.Views.View;

namespace GearManagerforMHW.Fragments
{
    /// <summary>
    /// The saved builds: a tapped row opens its editor, the delete icon removes it and "New build"
    /// opens the editor on a build that is not stored yet.
    /// </summary>
    public class BuildListFragment : Fragment
    {
        private BuildListAdapter adapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.BuildListFragment, container, false);
            var recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);
            recycler.SetLayoutManager(new LinearLayoutManager(Context));
            adapter = new BuildListAdapter();
            recycler.SetAdapter(adapter);
            adapter.BuildClick += Adapter_BuildClick;
            adapter.DeleteClick += Adapter_DeleteClick;
            view.FindViewById<Button>(Resource.Id.new_build).Click += NewBuild_Click;
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Read again each time the list comes back, so a build saved in the editor shows.
            ShowBuilds();
        }

        private void ShowBuilds()
        {
            adapter.Builds = new StorageManager().GetLocalBuildList();
            adapter.NotifyDataSetChanged();
        }

        private void Adapter_BuildClick(object sender, BuildPreviewModel e)
        {
            OpenBuild(e.Id);
        }

        private void Adapter_DeleteClick(object sender, BuildPreviewModel e)
        {
            new StorageManager().Remove(e);
            ShowBuilds();
        }

        private void NewBuild_Click(object sender, EventArgs e)
        {
            // No build is stored under a fresh id, so the editor starts a new one.
            OpenBuild(Guid.NewGuid().ToString());
        }

        private void OpenBuild(string buildId)
        {
            var fragment = new BuildFragment(buildId);
            (Context as AppCompatActivity).SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.lyContainer, fragment, nameof(BuildFragment)).AddToBackStack(nameof(BuildFragment))
                .CommitAllowingStateLoss();
        }
    }
}
