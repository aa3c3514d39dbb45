/*
 * Shows a skill as a compact row of name text and a colour swatch that StorageManager picks from
 * the skill's group. One Bind takes a plain skill and another takes a joined armor skill, whose
 * CombinedName is shown as it stands. ArmorView and SlotView add one of these for each skill, and
 * other views place one in their layouts.
 */
using Android.Content;
using Android.Widget;
using GearManagerforMHW.Model;
using Android.Util;
using GearManagerforMHW.Net;

namespace GearManagerforMHW.Views
{
	public class SkillView : RelativeLayout
	{
		TextView name;
		Android.Views.View icon;

		public SkillView(Context context) : base(context)
		{
			this.Setup();
		}

		public SkillView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.Setup();
		}

		public SkillView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			this.Setup();
		}

		public SkillView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			this.Setup();
		}

		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_Skill, this);
			name = FindViewById<TextView>(Resource.Id.skill_name);
			icon = FindViewById<Android.Views.View>(Resource.Id.skill_icon);
		}

		public void Bind(SkillModel model)
		{
			// A plain skill always shows level 1 after its name, so "Guard" reads "Guard 1".
			this.name.Text = model.Name + " 1";

			// Skills without a group get the swatch's layout colour (none) back, as a recycled row
			// may hold an earlier skill's colour.
			if(model.SkillGroupId.HasValue)
			{
				var manager = new StorageManager();
				icon.SetBackgroundColor(manager.GetColorFromGroupId(model.SkillGroupId.Value));
			}
			else
				icon.SetBackgroundColor(Android.Graphics.Color.Transparent);
		}

		public void Bind(ArmorSkillJoined model)
		{
			// Here the whole name comes from CombinedName, with no level added.
			this.name.Text = model.CombinedName;

			if (model.SkillGroupId.HasValue)
			{
				var manager = new StorageManager();
				icon.SetBackgroundColor(manager.GetColorFromGroupId(model.SkillGroupId.Value));
			}
		}
	}
}
