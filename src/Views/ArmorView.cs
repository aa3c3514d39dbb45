/*
 * Shows one armor as a list row: its name, a SkillView for each joined skill and an ArmorGemView
 * for each gem slot. Bind stores the model in Model, which ArmorListAdapter reads when the row is
 * tapped.
 */
using Android.Content;
using Android.Widget;
using Android.Util;
using Android.Views;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net;


namespace GearManagerforMHW.Views
{
	public class ArmorView : RelativeLayout
	{
		TextView title;
		ViewGroup skillContainer;
		ViewGroup slotsContainer;

		public ArmorView(Context context) : base(context)
		{
			Setup();
		}

		public ArmorView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Setup();
		}

		public ArmorView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Setup();
		}

		public ArmorView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Setup();
		}

		public ArmorModel Model { get; set; }


		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_Armor, this);
			title = FindViewById<TextView>(Resource.Id.equipment_title);
			skillContainer = FindViewById<ViewGroup>(Resource.Id.skills);
			slotsContainer = FindViewById<ViewGroup>(Resource.Id.slots);
		}

		public void Bind(ArmorModel model)
		{
			this.Model = model;
			title.Text = model.Name;
			// Rows are reused, so both containers are emptied first; otherwise a reused row would
			// keep the previous armor's skills and slots.
			skillContainer.RemoveAllViews();
			slotsContainer.RemoveAllViews();
			// A null list adds nothing and leaves the container empty.
			if (model.ArmorSkillJoined != null)
			{
				foreach(var skill in model.ArmorSkillJoined)
				{
					var skillView = new SkillView(this.Context);
					skillView.Bind(skill);
					skillContainer.AddView(skillView);
				}
			}
			if(this.Model.ArmorItemGems != null)
			{
				// One badge per gem, in list order, so two gems of levels 1 and 3 give badges "1"
				// then "3".
				foreach(var gem in this.Model.ArmorItemGems)
				{
					var gemView = new ArmorGemView(this.Context);
					gemView.Bind(gem.Level);
					slotsContainer.AddView(gemView);
				}
			}
		}
	}
}
