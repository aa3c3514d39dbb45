/*
 * Shows one equipment slot of a build and lets the user pick decorations for it. Bind looks up the
 * slot's armor, then adds its skill rows and one DecorationChooserView for each decoration slot.
 * Tapping a decoration slot opens DecorationChooserFragment with that slot's size and index. The
 * chosen decoration comes back through a callback that raises the static DecorationSelected event,
 * tagged with the slot remembered by Bind. Tapping the whole view raises SlotViewClick.
 */
using System;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net;
using Android.Support.V7.App;
using GearManagerforMHW.Fragments;
using GearManagerforMHW.Net.Models;
using Android.Support.V4.App;
using Android.Graphics;
using System.Linq;

namespace GearManagerforMHW.Views
{
	public class SlotView : RelativeLayout
	{
		ViewGroup skillContainer;
		ViewGroup slotContainer;
		TextView armorName;
		ImageView armorIcon;
		/// <summary>
		/// Remembered by Bind so that SetGem can tell DecorationSelected subscribers which
		/// equipment slot the choice belongs to.
		/// </summary>
		Slots slot;
		public event EventHandler SlotViewClick;

		public SlotView(Context context) : base(context)
		{
			this.Initialize();
		}

		public SlotView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.Initialize();
		}

		public SlotView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			this.Initialize();
		}

		void Initialize()
		{
			var v = View.Inflate(this.Context, Resource.Layout.View_Slot, this);

			armorName = v.FindViewById<TextView>(Resource.Id.armor_name);
			armorIcon = v.FindViewById<ImageView>(Resource.Id.slot_icon);
			skillContainer = FindViewById<ViewGroup>(Resource.Id.skills);
			slotContainer = FindViewById<ViewGroup>(Resource.Id.slots);

			this.Click += SlotView_Click;
		}

		void SlotView_Click(object sender, EventArgs e)
		{
			SlotViewClick?.Invoke(this, EventArgs.Empty);
		}

		public void Bind(Slots slot, ArmorIds armorId)
		{
			this.slot = slot;
			skillContainer.RemoveAllViews();
			slotContainer.RemoveAllViews();
			var armor = new StorageManager().GetArmor(armorId);
			// Each known slot first gets its icon and the name "[Empty]". The armor's name
			// replaces that name below only when an armor is found.
			switch (slot)
			{
				case Slots.Helm:
					this.armorIcon.SetImageResource(Resource.Drawable.helm);
					this.armorName.Text = "[Empty]";
					break;
				case Slots.Chest:
					this.armorIcon.SetImageResource(Resource.Drawable.chest);
					this.armorName.Text = "[Empty]";
					break;
				case Slots.Arms:
					this.armorIcon.SetImageResource(Resource.Drawable.arms);
					this.armorName.Text = "[Empty]";
					break;
				case Slots.Waist:
					this.armorIcon.SetImageResource(Resource.Drawable.waist);
					this.armorName.Text = "[Empty]";
					break;
				case Slots.Legs:
					this.armorIcon.SetImageResource(Resource.Drawable.legs);
					this.armorName.Text = "[Empty]";
					break;
				case Slots.Charm:
					this.armorIcon.SetImageResource(Resource.Drawable.charm);
					this.armorName.Text = "[Empty]";
					break;
			}
			if (armor == null)
				return;

			armorName.Text = armor.Name;

			var skills = new StorageManager().GetSkills(armor);
			if(skills != null)
			{
				foreach (var skill in skills)
				{
					var skillView = new SkillView(this.Context);
					skillView.Bind(skill);
					skillContainer.AddView(skillView);
				}
			}


			// One chooser per decoration slot, with Index set to the position in Decorations. An
			// armor whose slots have sizes 1 and 3 gets views (Size 1, Index 0) and (Size 3, Index
			// 1), and tapping the second opens the chooser with level 3 and index 1.
			for(int i = 0; i < armorId.Decorations.Length; i++)
			{
				var deco = armorId.Decorations[i];
				var slotView = new DecorationChooserView(this.Context);
				slotView.Size = deco.Size;
				slotView.Index = i;
				slotView.Click += View_Click;
				slotView.Bind(deco);
				slotContainer.AddView(slotView);
			}
		}

		void View_Click(object sender, EventArgs e)
		{
			var view = sender as DecorationChooserView;
			OpenChooser(view.Size, view.Index);
		}

		void OpenChooser(int level, int index)
		{
			// Needs the view's Context to be an AppCompatActivity with a buildcontent container.
			// The chooser replaces that content and goes on the back stack, so Back returns to the
			// build.
			var gemFragment = new DecorationChooserFragment(level, index, (gem) =>
			{
				SetGem(gem);
			});
			(this.Context as AppCompatActivity).SupportFragmentManager.BeginTransaction()
											   .Replace(Resource.Id.buildcontent, gemFragment, nameof(DecorationChooserFragment))
											   .AddToBackStack(nameof(DecorationChooserFragment))
											   .CommitAllowingStateLoss();
		}

		/// <summary>
		/// Static, so one subscription hears every SlotView, and the slot in the args tells them
		/// apart. The event keeps its subscribers referenced until they unsubscribe.
		/// </summary>
		public static event EventHandler<DecorationSelectedArgs> DecorationSelected;


		void SetGem(DecorationJoined decoJoined)
		{
			// Builds a Decoration from the chosen id and size and uses the Index carried by the
			// returned DecorationJoined.
			DecorationSelected?.Invoke(this, new DecorationSelectedArgs { Decoration = new Decoration { Id = decoJoined.DecorationId, Size = decoJoined.DecorationSize }, Index = decoJoined.Index, slot = slot });
		}
	}

	public class DecorationSelectedArgs
	{
		public Decoration Decoration;
		public Slots slot;
		public int Index;
	}
}
