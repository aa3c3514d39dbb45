/*
 * Feeds a RecyclerView with armor rows, keeping its own copy of the armors and a name-sorted,
 * optionally filtered list that ItemCount and binding read. Each row view raises ArmorClick with
 * the armor it currently shows.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using GearManagerforMHW.Model;
using GearManagerforMHW.Views;
using System.Linq;

namespace GearManagerforMHW.Adapter
{
	public class ArmorListAdapter : RecyclerView.Adapter
	{
		public List<ArmorModel> Armors { get; set; }
		List<ArmorModel> FilteredArmors;

		public event EventHandler<ArmorModel> ArmorClick;

		/// <summary>
		/// Write-only: setting it rebuilds FilteredArmors by matching the text, ignoring case,
		/// against the armor name or any joined skill's CombinedName, so "boost" keeps an armor
		/// whose skill reads "Attack Boost 1". Null or empty keeps every armor. Replacing Armors
		/// changes nothing shown until Filter is set again.
		/// </summary>
		public string Filter
		{
			set
			{
				if (string.IsNullOrEmpty(value))
					FilteredArmors = Armors.OrderBy(a => a.Name).ToList();
				else
				{
					FilteredArmors = Armors.Where(a => a.Name.ToLower().Contains(value.ToLower()) || a.ArmorSkillJoined.Any(asj => asj.CombinedName.ToLower().Contains(value.ToLower()))).OrderBy(a => a.Name).ToList();
				}
			}
		}

		public ArmorListAdapter(List<ArmorModel> armors)
		{
			Armors = new List<ArmorModel>(armors);
			FilteredArmors = new List<ArmorModel>(Armors).OrderBy(a => a.Name).ToList();
		}

		public override int ItemCount => FilteredArmors.Count;


		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var vh = holder as ArmorViewHolder;
			vh.Bind(FilteredArmors[position]);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = new ArmorView(parent.Context);
			view.Click += View_Click;
			return new ArmorViewHolder(view);
		}

		/// <summary>
		/// Reads Model from the sending view, which Bind updates each time the row is reused, so
		/// the event carries the armor the tapped row shows.
		/// </summary>
		void View_Click(object sender, EventArgs e)
		{
			var armor = (sender as ArmorView).Model;
			ArmorClick?.Invoke(this, armor);
		}

		public class ArmorViewHolder : RecyclerView.ViewHolder
		{
			ArmorView bv;

			public ArmorViewHolder(ArmorView view) : base(view)
			{
				this.bv = view;
			}

			public void Bind(ArmorModel armor)
			{
				bv.Bind(armor);
			}
		}
	}
}
