/*
 * Lists saved builds in a RecyclerView and forwards two kinds of taps from each row: a row tap as
 * BuildClick and the row's delete button as DeleteClick. Both carry the row's current
 * BuildPreviewModel.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net;
using GearManagerforMHW.Net.Models;
using GearManagerforMHW.Views;

namespace GearManagerforMHW.Adapter
{
	public class BuildListAdapter : RecyclerView.Adapter
	{
		public List<BuildPreviewModel> Builds { get; set; } = new List<BuildPreviewModel>();

		public override int ItemCount => Builds.Count;

		public event EventHandler<BuildPreviewModel> BuildClick;

		public event EventHandler<BuildPreviewModel> DeleteClick;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var vh = holder as BuildViewHolder;
			// Odd positions are shaded, so rows 0, 1 and 2 get transparent, light gray and
			// transparent.
			vh.Bind(Builds[position], position % 2 == 1);
		}

		/// <summary>
		/// Handlers are attached once per created view, and they read the view's Model at tap time,
		/// so a reused row still reports the build it was last bound to.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = new BuildView(parent.Context);
			view.Click += View_Click;
			view.DeleteClick += View_DeleteClick;
			return new BuildViewHolder(view);
		}

		void View_Click(object sender, EventArgs e)
		{
			var build = (sender as BuildView).Model;
			BuildClick?.Invoke(this, build);
		}

		void View_DeleteClick(object sender, EventArgs e)
		{
			var build = (sender as BuildView).Model;
			DeleteClick?.Invoke(this, build);
		}




		public class BuildViewHolder : RecyclerView.ViewHolder
		{
			BuildView bv;

			public BuildViewHolder(BuildView view) : base(view)
			{
				this.bv = view;
			}

			public void Bind(BuildPreviewModel build, bool dark)
			{
				bv.Bind(build, dark);
			}
		}
	}
}
