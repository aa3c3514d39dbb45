/*
 * Shows a gem level as a number. Setup inflates View_GemChooser and looks up gem_level in it, and
 * Bind writes the level there, so Bind(2) shows "2".
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;

namespace GearManagerforMHW.Views
{
	public class GemChooserView : RelativeLayout
	{
		TextView level;

		public GemChooserView(Context context) : base(context)
		{
			Setup();
		}

		public GemChooserView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Setup();
		}

		public GemChooserView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Setup();
		}

		public GemChooserView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Setup();
		}

		/// <summary>
		/// Runs from every constructor, so the text view is looked up before any Bind.
		/// </summary>
		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_GemChooser, this);
			level = FindViewById<TextView>(Resource.Id.gem_level);
		}

		public void Bind(int lvl)
		{
			this.level.Text = $"{lvl}";
		}
	}
}
