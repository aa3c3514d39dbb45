/*
 * Sums up one skill of a build as a row: its name and level, a group colour swatch from
 * StorageManager, and a red warning when the level goes past the skill's maximum. The layout's
 * description field is always hidden.
 */
using Android.Content;
using GearManagerforMHW.Model;
using Android.Util;
using Android.Views;
using Android.Widget;
using GearManagerforMHW.Net;
using Android.Graphics;

namespace GearManagerforMHW.Views
{
	public class SkillRecapView : RelativeLayout
	{
		TextView name;
		TextView description;
		Android.Views.View icon;

		public SkillRecapView(Context context) : base(context)
		{
			this.Setup();
		}

		public SkillRecapView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.Setup();
		}

		public SkillRecapView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			this.Setup();
		}

		public SkillRecapView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			this.Setup();
		}

		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_SkillRecap, this);
			name = FindViewById<TextView>(Resource.Id.skill_name);
			icon = FindViewById<Android.Views.View>(Resource.Id.skill_icon);
			description = FindViewById<TextView>(Resource.Id.skill_desc);
		}

		public void Bind(ArmorSkillRecap model)
		{
			this.name.Text = model.Name + " " + model.Level;
			this.description.Visibility = ViewStates.Gone;

			if (model.SkillGroupId.HasValue)
			{
				var manager = new StorageManager();
				icon.SetBackgroundColor(manager.GetColorFromGroupId(model.SkillGroupId.Value));
			}
			// A level above the cap turns the name red and adds the cap, so Level 5 with MaxLevel
			// 3 reads "Name 5 (max lvl 3)". A level equal to the cap stays plain.
			if(model.Level > model.MaxLevel)
			{
				this.name.SetTextColor(Color.Red);
				this.name.Text += " (max lvl " + model.MaxLevel +")";
			}
		}
	}
}
