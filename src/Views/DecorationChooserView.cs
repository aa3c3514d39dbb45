/*
 * Shows one decoration slot of an armor as a size icon, the decoration name and its skill, or as
 * "[Empty]" when no known decoration sits in it. SlotView creates one per slot, fills in Size and
 * Index, and reads them back on a tap to open the chooser. Bind(Decoration) looks up the stored
 * decoration through StorageManager and passes it to Bind(DecorationJoined) when it is found.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using GearManagerforMHW.Net;
using GearManagerforMHW.Model;

namespace GearManagerforMHW.Views
{
	public class DecorationChooserView : RelativeLayout
	{
		TextView name;
		ImageView icon;
		SkillView skill;

		public DecorationChooserView(Context context) : base(context)
		{
			Setup();
		}

		public DecorationChooserView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Setup();
		}

		public DecorationChooserView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Setup();
		}

		public DecorationChooserView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Setup();
		}

		/// <summary>
		/// Set by the creator, not by Bind: Size is the slot size and Index is the slot's position
		/// within the armor.
		/// </summary>
		public int Size { get; set; }
		public int Index { get; set; }

		public DecorationJoined Model { get; set; }


		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_GemChooser, this);
			name = FindViewById<TextView>(Resource.Id.gem_name);
			icon = FindViewById<ImageView>(Resource.Id.gem_image);
			skill = FindViewById<SkillView>(Resource.Id.gem_skill);
		}

		public void Bind(DecorationJoined joined)
		{
			this.Model = joined;
			SetImage(joined.DecorationSize);
			this.name.Text = joined.DecorationName;
			this.skill.Bind(joined.Skill);
			skill.Visibility = Android.Views.ViewStates.Visible;
		}

		public void Bind(Decoration decoration)
		{
			// Model becomes null when no decoration is found, so code that reads Model must allow
			// for an empty slot.
			var decoJoined = new StorageManager().GetDecoration(decoration);
			this.Model = decoJoined;
			if (decoJoined == null)
			{
				this.name.Text = "[Empty]";
				this.skill.Visibility = Android.Views.ViewStates.Gone;
				SetImage(decoration.Size);
				return;
			}
			Bind(decoJoined);
		}

		/// <summary>
		/// Sizes 1 to 3 pick the small, medium or large drawable. Any other value leaves the icon
		/// as it was.
		/// </summary>
		void SetImage(int size)
		{
			switch(size)
			{
				case 1:
					icon.SetImageResource(Resource.Drawable.gem_small);
					break;
				case 2:
					icon.SetImageResource(Resource.Drawable.gem_medium);
					break;
				case 3:
					icon.SetImageResource(Resource.Drawable.gem_large);
					break;
				default:
					return;
			}
		}
	}
}
