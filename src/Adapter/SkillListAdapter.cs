/*
 * Shows skills in a RecyclerView as BigSkillView rows and raises SkillClick with the skill of the
 * tapped row.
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
	public class SkillListAdapter : RecyclerView.Adapter
	{
		public List<SkillModel> Skills { get; set; } = new List<SkillModel>();

		public SkillListAdapter(List<SkillModel> skills)
		{
			// Keeps the caller's list itself rather than a copy, so later changes to that list
			// change what ItemCount and binding see.
			Skills = skills;
		}

		public override int ItemCount => Skills.Count;

		public event EventHandler<SkillModel> SkillClick;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var vh = holder as SkillViewHolder;
			vh.Bind(Skills[position]);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = new BigSkillView(parent.Context);
			view.Click += View_Click;
			return new SkillViewHolder(view);
		}

		/// <summary>
		/// The skill comes from the sending view's SkillModel, which BigSkillView.Bind sets, so it
		/// matches the skill the row was last bound to.
		/// </summary>
		void View_Click(object sender, EventArgs e)
		{
			var skill = (sender as BigSkillView).SkillModel;
			SkillClick?.Invoke(this, skill);
		}


		public class SkillViewHolder : RecyclerView.ViewHolder
		{
			BigSkillView sv;

			public SkillViewHolder(BigSkillView view) : base(view)
			{
				this.sv = view;
			}

			public void Bind(SkillModel skill)
			{
				sv.Bind(skill);
			}
		}
	}
}
