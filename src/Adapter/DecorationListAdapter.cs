/*
 * Feeds a RecyclerView with decorations sorted by name and narrowed by a text filter on decoration
 * or skill name. Clicks are turned into DecoClick events that carry the clicked view's model. The
 * Filter setter rebuilds the visible list from Decorations but calls no notify method itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using GearManagerforMHW.Model;
using GearManagerforMHW.Views;

namespace GearManagerforMHW.Adapter
{
    public class DecorationListAdapter : RecyclerView.Adapter
    {
        public List<DecorationJoined> Decorations { get; set; }
        /// <summary>
        /// The list the view actually shows. Changes to Decorations appear here only after Filter
        /// is set again.
        /// </summary>
        List<DecorationJoined> FilteredDecorations;

        public event EventHandler<DecorationJoined> DecoClick;

        public string Filter
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    // A null or empty filter restores every decoration in name order.
                    FilteredDecorations = Decorations.OrderBy(a => a.DecorationName).ToList();
                }
                else
                {
                    // Matching ignores case and uses substrings, so "att" matches a decoration or
                    // skill containing "Attack".
                    FilteredDecorations = Decorations.Where(a => a.DecorationName.ToLower().Contains(value.ToLower()) ||
                                                                 a.Skill.Name.ToLower().Contains(value.ToLower())).OrderBy(a=>a.DecorationName).ToList();
                }
            }
        }

        public DecorationListAdapter(List<DecorationJoined> decorations) : base()
        {
            // The copy keeps later changes to the caller's list away from the adapter.
            Decorations = new List<DecorationJoined>(decorations);
            FilteredDecorations = new List<DecorationJoined>(Decorations).OrderBy(a => a.DecorationName).ToList();
        }

        public override int ItemCount => FilteredDecorations.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as DecorationItemListViewHolder;
            vh.Bind(FilteredDecorations[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var v = new DecorationItemListView(parent.Context);
            // The handler is attached at creation, not in Bind, so recycled views are not
            // subscribed twice.
            v.Click += View_Click;
            return new DecorationItemListViewHolder(v);
        }

        void View_Click(object sender, EventArgs e)
        {
            var item = sender as DecorationItemListView;
            // Model is read at click time, so it reflects the view's latest Bind.
            var deco = item.Model;
            DecoClick?.Invoke(item, deco);
        }

        public class DecorationItemListViewHolder : RecyclerView.ViewHolder
        {
            private DecorationItemListView bv;

            public DecorationItemListViewHolder(DecorationItemListView view) : base(view)
            {
                bv = view;
            }

            public void Bind(DecorationJoined decoJoined)
            {
                bv.Bind(decoJoined);
            }
        }
    }
}
