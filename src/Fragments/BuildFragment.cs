/*
 * Edits one build: it loads the build by id, shows one SlotView per piece, a set-bonus list and a
 * skill recap, and saves on demand. Tapping a slot opens the armour chooser over buildcontent with
 * a callback that replaces that piece. Decoration picks arrive through the static
 * SlotView.DecorationSelected event, which is subscribed only while this screen is resumed. Each
 * change edits the shared build object and calls Bind, which redraws all slots, bonuses and skills
 * from it. Nothing is stored until Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net;
using GearManagerforMHW.Views;
using View = Android.Views.View;

namespace GearManagerforMHW.Fragments
{
    /// <summary>
    /// Build editor: the six pieces with their decorations, the set bonuses they reach and their
    /// skills summed. Its root is buildcontent, where the choosers open on the back stack.
    /// </summary>
    public class BuildFragment : Fragment
    {
        /// <summary>
        /// The order of this array sets the order of the slot rows. Because GroupBy keeps first
        /// appearance, it also sets the order of the bonus and skill rows.
        /// </summary>
        private static readonly Slots[] Pieces = { Slots.Helm, Slots.Chest, Slots.Arms, Slots.Waist, Slots.Legs, Slots.Charm };
        private StorageManager storageManager = new StorageManager();
        private Dictionary<Slots, SlotView> slotViews = new Dictionary<Slots, SlotView>();
        private BuildModel build;
        private EditText title;
        private ViewGroup setBonuses;
        private ViewGroup skillsRecap;

        /// <summary>
        /// An id with no stored build starts a new one.
        /// </summary>
        public BuildFragment(string buildId)
        {
            build = storageManager.Get(buildId);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.BuildFragment, container, false);
            title = view.FindViewById<EditText>(Resource.Id.build_name);
            setBonuses = view.FindViewById<ViewGroup>(Resource.Id.set_bonuses);
            skillsRecap = view.FindViewById<ViewGroup>(Resource.Id.skills_recap);
            var slots = view.FindViewById<ViewGroup>(Resource.Id.build_slots);
            foreach (var slot in Pieces)
            {
                var slotView = new SlotView(Context);
                // Each loop pass has its own slot variable, so every SlotView opens the chooser
                // for its own piece.
                slotView.SlotViewClick += (sender, e) => OpenArmorChooser(slot);
                slots.AddView(slotView);
                slotViews[slot] = slotView;
            }
            title.Text = build.Title;
            view.FindViewById<Button>(Resource.Id.save).Click += Save_Click;
            // OnCreateView runs again each time a chooser is popped, so the rows are rebuilt from
            // build, which the callbacks changed in the meantime.
            Bind();
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Picks reach only the editor that is shown.
            SlotView.DecorationSelected += SlotView_DecorationSelected;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Unsubscribing keeps a paused editor from taking picks made in another screen;
            // otherwise the static event would also keep this fragment alive.
            SlotView.DecorationSelected -= SlotView_DecorationSelected;
        }

        private void Bind()
        {
            foreach (var slot in Pieces)
            {
                // A piece may be null, as piece?.Decorations below allows, and SlotView gets it as
                // is.
                slotViews[slot].Bind(slot, GetPiece(slot));
            }
            BindSetBonuses();
            BindSkillsRecap();
        }

        private void BindSetBonuses()
        {
            setBonuses.RemoveAllViews();
            // -1 stands for a piece with no set bonus, and no set bonus has that id.
            var bonusIds = Pieces.Select(slot => storageManager.GetBonus(GetPiece(slot))).Where(id => id != -1);
            foreach (var bonus in bonusIds.GroupBy(id => id))
            {
                var bonusView = new SetBonusView(Context);
                bonusView.Bind(new GroupedSetBonus { Id = bonus.Key, Count = bonus.Count(), SetBonusModel = storageManager.GetBonus(bonus.Key) });
                setBonuses.AddView(bonusView);
            }
        }

        private void BindSkillsRecap()
        {
            skillsRecap.RemoveAllViews();
            // Skills of the armours and of their decorations go into one list, so a skill that
            // comes from both sources adds up.
            var skills = new List<ArmorSkillJoined>();
            foreach (var slot in Pieces)
            {
                var piece = GetPiece(slot);
                skills.AddRange(storageManager.GetSkills(storageManager.GetArmor(piece)));
                skills.AddRange(storageManager.GetSkills(piece?.Decorations));
            }
            // For example, skill 12 at level 2 on the helm plus level 1 from a decoration gives
            // one row of level 3. Name and group come from the first entry, and MaxLevel comes
            // from the stored skill.
            foreach (var skill in skills.GroupBy(s => s.SkillId))
            {
                var recapView = new SkillRecapView(Context);
                recapView.Bind(new ArmorSkillRecap
                {
                    Id = skill.Key,
                    SkillGroupId = skill.First().SkillGroupId,
                    Name = skill.First().SkillName,
                    Level = skill.Sum(s => s.SkillLevel),
                    MaxLevel = storageManager.GetSkill(skill.Key).MaxLevel
                });
                skillsRecap.AddView(recapView);
            }
        }

        private void OpenArmorChooser(Slots slot)
        {
            var fragment = new ArmorChooserFragment(slot, armor => SetArmor(slot, armor));
            (Context as AppCompatActivity).SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.buildcontent, fragment, nameof(ArmorChooserFragment)).AddToBackStack(nameof(ArmorChooserFragment))
                .CommitAllowingStateLoss();
        }

        private void SetArmor(Slots slot, ArmorModel armor)
        {
            // Every socket of the new armour starts empty, sized by the socket's level.
            var decorations = armor.Decorations.Select(gem => new Decoration { Id = -1, Size = gem.Level }).ToArray();
            SetPiece(slot, new ArmorIds { Id = armor.Id, Decorations = decorations });
            Bind();
        }

        private void SlotView_DecorationSelected(object sender, DecorationSelectedArgs e)
        {
            // Only the id changes: the socket keeps its size, which a removal doesn't carry.
            GetPiece(e.slot).Decorations[e.Index].Id = e.Decoration.Id;
            Bind();
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // An empty field leaves the build untitled, which the list shows as "No title".
            build.Title = string.IsNullOrEmpty(title.Text) ? null : title.Text;
            storageManager.Save(build);
            // Going back without Save leaves storage unchanged, and the list reads storage again
            // when it resumes.
            this.Activity.OnBackPressed();
        }

        private ArmorIds GetPiece(Slots slot)
        {
            switch (slot)
            {
                case Slots.Helm: return build.Helm;
                case Slots.Chest: return build.Chest;
                case Slots.Arms: return build.Arms;
                case Slots.Waist: return build.Waist;
                case Slots.Legs: return build.Legs;
                // Charm and any value not listed above land here.
                default: return build.Charm;
            }
        }

        private void SetPiece(Slots slot, ArmorIds piece)
        {
            switch (slot)
            {
                case Slots.Helm: build.Helm = piece; break;
                case Slots.Chest: build.Chest = piece; break;
                case Slots.Arms: build.Arms = piece; break;
                case Slots.Waist: build.Waist = piece; break;
                case Slots.Legs: build.Legs = piece; break;
                default: build.Charm = piece; break;
            }
        }
    }
}
