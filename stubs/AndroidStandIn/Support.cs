// Stand-in for the Android support libraries (Xamarin.Android.Support): fragments with their
// back stack, AppCompatActivity and RecyclerView.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment
    {
        internal View View;

        public AppCompatActivity Activity { get; internal set; }

        public Context Context => Activity;

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnResume() { }

        public virtual void OnPause() { }
    }

    /// <summary>Transactions run when they are committed.</summary>
    public class FragmentManager
    {
        readonly AppCompatActivity activity;
        readonly List<(int Container, Fragment Fragment)> added = new List<(int, Fragment)>();
        readonly Stack<(int Container, Fragment Fragment, List<Fragment> Removed)> backStack = new Stack<(int, Fragment, List<Fragment>)>();

        internal FragmentManager(AppCompatActivity activity) => this.activity = activity;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Replace(int container, Fragment fragment, bool addToBackStack)
        {
            var removed = added.Where(a => a.Container == container).Select(a => a.Fragment).ToList();
            removed.ForEach(Remove);
            Add(container, fragment);
            if (addToBackStack) backStack.Push((container, fragment, removed));
        }

        /// <summary>Undoes the last transaction put on the back stack; false when there is none.</summary>
        internal bool PopBackStack()
        {
            if (backStack.Count == 0) return false;
            var (container, fragment, removed) = backStack.Pop();
            Remove(fragment);
            removed.ForEach(f => Add(container, f));
            return true;
        }

        void Add(int container, Fragment fragment)
        {
            var parent = activity.FindViewById<ViewGroup>(container);
            fragment.Activity = activity;
            fragment.View = fragment.OnCreateView(new LayoutInflater(activity), parent, null);
            parent.AddView(fragment.View);
            added.Add((container, fragment));
            fragment.OnResume();
        }

        void Remove(Fragment fragment)
        {
            fragment.OnPause();
            fragment.View.Parent?.RemoveView(fragment.View);
            added.RemoveAll(a => a.Fragment == fragment);
        }
    }

    public class FragmentTransaction
    {
        readonly FragmentManager manager;
        int container;
        Fragment fragment;
        bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager) => this.manager = manager;

        /// <summary>
        /// The tag is dropped; Android keeps it so the fragment can be found by tag.
        /// </summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            container = containerViewId;
            this.fragment = fragment;
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            return this;
        }

        /// <summary>
        /// Runs the replacement now and always returns 0; Android schedules it for later and
        /// returns the back stack entry's id, or a negative number without AddToBackStack.
        /// </summary>
        public int CommitAllowingStateLoss()
        {
            manager.Replace(container, fragment, addToBackStack);
            return 0;
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public AppCompatActivity() => SupportFragmentManager = new V4.App.FragmentManager(this);

        public V4.App.FragmentManager SupportFragmentManager { get; }

        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStack()) base.OnBackPressed();
        }
    }
}

namespace Android.Support.V7.Widget
{
    /// <summary>Shows one holder's item view per item of its adapter.</summary>
    [Register("android.support.v7.widget.RecyclerView")]
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;

        public RecyclerView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        /// <summary>
        /// Ignored here; Android's RecyclerView lays out no items until it has a layout manager.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) { }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter = adapter;
            adapter.Recycler = this;
            Refresh();
        }

        void Refresh()
        {
            RemoveAllViews();
            for (int position = 0; position < adapter.ItemCount; position++)
            {
                // Every item gets its own new holder with view type 0, whereas Android binds only
                // visible items, reuses holders and asks the adapter for view types.
                var holder = adapter.OnCreateViewHolder(this, 0);
                adapter.OnBindViewHolder(holder, position);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter
        {
            internal RecyclerView Recycler;

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => Recycler?.Refresh();
        }

        public abstract class ViewHolder
        {
            protected ViewHolder(View itemView) => ItemView = itemView;

            public View ItemView { get; }
        }

        public abstract class LayoutManager { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }
}
