/*
 * Shows one armor slot level as a number inside the View_ArmorGem layout. ArmorView adds one of
 * these for each gem of an armor and calls Bind with that gem's level.
 */
using Android.Content;
using Android.Widget;
using Android.Util;
using Android.Views;

namespace GearManagerforMHW.Views
{
	public class ArmorGemView : RelativeLayout
	{
		TextView level;

		public ArmorGemView(Context context) : base(context)
		{
			Setup();
		}

		public ArmorGemView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Setup();
		}

		public ArmorGemView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Setup();
		}

		public ArmorGemView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Setup();
		}

		/// <summary>
		/// Every constructor runs this, so the level text view is found however the view is
		/// created.
		/// </summary>
		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_ArmorGem, this);
			level = FindViewById<TextView>(Resource.Id.gem_level);
		}

		public void Bind(int lvl)
		{
			this.level.Text = $"{lvl}";
		}
	}
}
