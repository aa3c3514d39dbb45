/*
 * Shows one skill in detail as a list row: its name with its maximum level, its description, and a
 * colour swatch that StorageManager picks from the skill's group. Bind keeps the model in
 * SkillModel for SkillListAdapter's click handler.
 */
using Android.Content;
using Android.Widget;
using GearManagerforMHW.Model;
using Android.Util;
using GearManagerforMHW.Net;

namespace GearManagerforMHW.Views
{
	public class BigSkillView : RelativeLayout
	{
		TextView name;
		TextView description;
		Android.Views.View icon;

		public BigSkillView(Context context) : base(context)
		{
			this.Setup();
		}

		public BigSkillView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.Setup();
		}

		public BigSkillView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			this.Setup();
		}

		public BigSkillView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			this.Setup();
		}

		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_BigSkill, this);
			name = FindViewById<TextView>(Resource.Id.skill_name);
			description = FindViewById<TextView>(Resource.Id.skill_desc);
			icon = FindViewById<Android.Views.View>(Resource.Id.skill_icon);
		}

		public SkillModel SkillModel { get; set; }

		public void Bind(SkillModel model)
		{
			this.SkillModel = model;
			// A skill named "Guard" with MaxLevel 5 reads "Guard, max lvl: 5".
			this.name.Text = model.Name + ", max lvl: " + model.MaxLevel;
			this.description.Text = model.Description;

			// Skills without a group set the swatch to transparent, so a reused row does not keep
			// the last skill's colour.
			if (model.SkillGroupId.HasValue)
			{
				var manager = new StorageManager();
				icon.SetBackgroundColor(manager.GetColorFromGroupId(model.SkillGroupId.Value));
			}
			else
				icon.SetBackgroundColor(Android.Graphics.Color.Transparent);
		}
	}
}
