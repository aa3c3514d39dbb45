/*
 * Shows a decoration in a list with the same View_GemChooser layout as the slot chooser: a size
 * icon, the name and, when there is one, its skill. Bind(Decoration) looks the decoration up
 * through StorageManager. It then either shows "[Empty]" with the slot size icon or passes the
 * full record to Bind(DecorationJoined).
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using GearManagerforMHW.Net;
using GearManagerforMHW.Model;

namespace GearManagerforMHW.Views
{
	public class DecorationItemListView : RelativeLayout
	{
		TextView name;
		ImageView icon;
		SkillView skill;

		public DecorationItemListView(Context context) : base(context)
		{
			Setup();
		}

		public DecorationItemListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Setup();
		}

		public DecorationItemListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Setup();
		}

		public DecorationItemListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Setup();
		}

		/// <summary>
		/// Stored only for callers; nothing in this view reads Size or Index.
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
			// A decoration without a skill hides the skill row instead of binding null, and a
			// reused row bound to a decoration with a skill shows that row again.
			if(joined.Skill != null)
				this.skill.Bind(joined.Skill);
			skill.Visibility = joined.Skill != null ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
		}

		public void Bind(Decoration decoration)
		{
			var decoJoined = new StorageManager().GetDecoration(decoration);
			this.Model = decoJoined;
			if(decoJoined == null)
			{
				this.name.Text = "[Empty]";
				this.skill.Visibility = Android.Views.ViewStates.Gone;
				SetImage(decoration.Size);
				return;
			}
			Bind(decoJoined);
		}

		/// <summary>
		/// Size 1, 2 or 3 maps to the small, medium or large gem drawable. Any other size keeps the
		/// previous image.
		/// </summary>
		void SetImage(int size)
		{
			switch (size)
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
