/*
 * Shows a set bonus with the number of set pieces worn against the number it needs. Its skill is
 * shown only once that number is reached.
 */
using Android.Content;
using Android.Widget;
using Android.Util;
using GearManagerforMHW.Net;
using GearManagerforMHW.Model;

namespace GearManagerforMHW.Views
{
	public class SetBonusView : RelativeLayout
	{
		TextView name;
		SkillView skill;

		public SetBonusView(Context context) : base(context)
		{
			this.Setup();
		}

		public SetBonusView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.Setup();
		}

		public SetBonusView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			this.Setup();
		}

		public SetBonusView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			this.Setup();
		}

		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_SetBonus, this);
			name = FindViewById<TextView>(Resource.Id.setbonus_name);
			skill = FindViewById<SkillView>(Resource.Id.setbonus_skill);
		}

		public void Bind(GroupedSetBonus model)
		{
			// Count 2 with MinItemsCount 3 reads "Name: 2/3 pieces." and hides the skill; a Count
			// of 3 or more shows it.
			this.name.Text = $"{model.Name}: {model.Count}/{model.SetBonusModel.MinItemsCount} pieces.";
			this.skill.Visibility = model.Count >= model.SetBonusModel.MinItemsCount ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;


			// The skill is bound even while hidden, so the view is ready when the skill becomes
			// visible.
			this.skill.Bind(model.Skill);
		}
	}
}
