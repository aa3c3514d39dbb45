/*
 * Shows one saved build's title in a list row with a delete button. A tap on the button becomes
 * DeleteClick with this view as sender, so BuildListAdapter can read Model and report which build
 * to delete.
 */
using System;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Graphics;
using GearManagerforMHW.Net;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net.Models;

namespace GearManagerforMHW.Views
{
	public class BuildView : RelativeLayout
	{
		TextView title;
		ImageView deleteButton;

		public event EventHandler DeleteClick;

		public BuildView(Context context) : base(context)
		{
			Setup();
		}

		public BuildView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Setup();
		}

		public BuildView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Setup();
		}

		public BuildView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Setup();
		}

		public BuildPreviewModel Model { get; set; }

		void Setup()
		{
			Inflate(this.Context, Resource.Layout.View_Build, this);
			title = FindViewById<TextView>(Resource.Id.build_title);
			deleteButton = FindViewById<ImageView>(Resource.Id.delete_button);
			// Hooked once here because the button lasts as long as this view, while Bind may run
			// many times as the row is reused.
			deleteButton.Click += DeleteButton_Click;
		}

		void DeleteButton_Click(object sender, EventArgs e)
		{
			DeleteClick?.Invoke(this, EventArgs.Empty);
		}

		public void Bind(BuildPreviewModel model, bool dark)
		{
			this.Model = model;
			// A null title shows "No title". The dark flag picks light gray or transparent so that
			// alternate rows stand apart.
			title.Text = model.Title ?? "No title";
			SetBackgroundColor(dark ? Android.Graphics.Color.LightGray : Android.Graphics.Color.Transparent);
		}
	}
}
