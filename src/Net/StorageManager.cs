/*
 * Keeps the gear catalogue and the saved builds in one Android shared-preferences file, with each
 * part stored as Newtonsoft JSON. SaveDatabase writes eight catalogue tables and then a version
 * number. LoadDatabase reads those tables into a static DatabaseModel and builds three static
 * groupings: gems by armor id, skills by armor id and armors by slot. The armor lookups go through
 * these groupings, and most other queries read the static model directly, so LoadDatabase has to
 * run before them. Each build is stored as JSON under its OfflineId, and a separate preview list
 * under BUILD_LIST is rewritten by Save and Remove.
 */
using Android.Content;
using Android.Graphics;
using GearManagerforMHW.Model;
using GearManagerforMHW.Net.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GearManagerforMHW.Net
{
    public class StorageManager
    {
        /// <summary>
        /// Static, so every StorageManager instance shares the catalogue that LoadDatabase last
        /// loaded; it stays null until then.
        /// </summary>
        private static DatabaseModel DatabaseModel;
        /// <summary>
        /// Looked up again on each access, but every read and edit goes to the same private
        /// "MH_STORAGE" file.
        /// </summary>
        private static ISharedPreferences SharedPreferences => Android.App.Application.Context.GetSharedPreferences("MH_STORAGE", FileCreationMode.Private); 

        /// <summary>
        /// Reads -1 until a version has been stored. SaveDatabase sets it after writing the
        /// catalogue, and Commit writes synchronously.
        /// </summary>
        public int DatabaseVersion
        {
            get { return SharedPreferences.GetInt("DB_VERSION", -1); }
            set {
                var editor = SharedPreferences.Edit();
                editor.PutInt("DB_VERSION", value);
                editor.Commit();
            }
        }

        /// <summary>
        /// Reads true until something stores false.
        /// </summary>
        public bool FirstStart
        {
            get { return SharedPreferences.GetBoolean("FIRST_START", true); }
            set
            {
                var editor = SharedPreferences.Edit();
                editor.PutBoolean("FIRST_START", value);
                editor.Commit();
            }
        }

        /// <summary>
        /// Joins a decoration to its skill by id. SingleOrDefault throws if two stored decorations
        /// share the id. Skill is null when no skill matches deco.SkillId.
        /// </summary>
        public DecorationJoined GetDecoration(Decoration decoration)
        {
            if (decoration == null) return null;

            var deco = DatabaseModel.Decorations.SingleOrDefault(x => x.Id == decoration.Id);
            if (deco == null) return null;

            var skill = DatabaseModel.Skills.SingleOrDefault(x => x.Id == deco.SkillId);


            var result = new DecorationJoined
            {
                DecorationId = deco.Id,
                DecorationSize = deco.Size,
                DecorationName = deco.Name,
                Skill = skill
            };

            return result;
        }

        /// <summary>
        /// Keeps decorations whose size is at most level, so level 2 yields sizes 1 and 2 but not
        /// 3. Each one gets its skill by a separate scan of Skills.
        /// </summary>
        internal List<DecorationJoined> GetDecorations(int level)
        {
            var result = new List<DecorationJoined>();
            var decos = DatabaseModel.Decorations.Where(d => d.Size <= level).ToList();
            foreach (var deco in decos)
            {



                var skill = DatabaseModel.Skills.SingleOrDefault(x => x.Id == deco.SkillId);


                var decorationJoined = new DecorationJoined
                {
                    DecorationId = deco.Id,
                    DecorationSize = deco.Size,
                    DecorationName = deco.Name,
                    Skill = skill
                };
                result.Add(decorationJoined);
            }

            return result;
        }

        /// <summary>
        /// Filled on first read of ColorsMap and reused afterwards.
        /// </summary>
        Dictionary<int, Color> _colorsMap;
        /// <summary>
        /// Maps the 29 group ids from 20 to 48 to fixed RGB colors, with several ids sharing one
        /// color; GetColorFromGroupId reads it.
        /// </summary>
        public Dictionary<int, Color> ColorsMap
        {
            get
            {
                if (_colorsMap == null)
                {
                    _colorsMap = new Dictionary<int, Color>();
                    _colorsMap.Add(20, new Color(205, 76, 119));
                    _colorsMap.Add(21, new Color(205, 76, 119));
                    _colorsMap.Add(22, new Color(98, 193, 146));
                    _colorsMap.Add(23, new Color(98, 193, 146));
                    _colorsMap.Add(24, new Color(106, 90, 193));
                    _colorsMap.Add(25, new Color(224, 194, 77));
                    _colorsMap.Add(26, new Color(224, 194, 77));
                    _colorsMap.Add(27, new Color(224, 194, 77));
                    _colorsMap.Add(28, new Color(122, 186, 236));
                    _colorsMap.Add(29, new Color(122, 186, 236));
                    _colorsMap.Add(30, new Color(132, 128, 201));
                    _colorsMap.Add(31, new Color(225, 210, 167));
                    _colorsMap.Add(32, new Color(225, 210, 167));
                    _colorsMap.Add(33, new Color(225, 210, 167));
                    _colorsMap.Add(34, new Color(186, 214, 53));
                    _colorsMap.Add(35, new Color(159, 157, 157));
                    _colorsMap.Add(36, new Color(159, 157, 157));
                    _colorsMap.Add(37, new Color(159, 157, 157));
                    _colorsMap.Add(38, new Color(159, 157, 157));
                    _colorsMap.Add(39, new Color(188, 148, 95));
                    _colorsMap.Add(40, new Color(188, 148, 95));
                    _colorsMap.Add(41, new Color(188, 148, 95));
                    _colorsMap.Add(42, new Color(188, 148, 95));
                    _colorsMap.Add(43, new Color(192, 201, 199));
                    _colorsMap.Add(44, new Color(109, 205, 198));
                    _colorsMap.Add(45, new Color(109, 205, 198));
                    _colorsMap.Add(46, new Color(186, 210, 92));
                    _colorsMap.Add(47, new Color(132, 43, 84));
                    _colorsMap.Add(48, new Color(193, 120, 157));
                }

                return _colorsMap;
            }

        }

        /// <summary>
        /// Returns null when no set bonus has this id.
        /// </summary>
        public SetBonusModel GetBonus(int id)
        {
            return DatabaseModel.SetBonuses.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Returns -1 for a null armor or an armor with no set-bonus relation; with several
        /// relations the first one wins.
        /// </summary>
        public int GetBonus(ArmorIds armor)
        {
            if (armor == null) return -1;

                var relation = DatabaseModel.HasSetBonuses.FirstOrDefault(x => x.ArmorItemId == armor.Id);

            if (relation == null) return -1;

            return relation.SetBonusId;
        }

        /// <summary>
        /// Ids outside the map, such as 19 or 49, fall back to black.
        /// </summary>
        public Color GetColorFromGroupId(int id)
        {
            if (ColorsMap.ContainsKey(id)) return ColorsMap[id];

            return Color.Black;
        }

        /// <summary>
        /// A missing or empty key gives an empty list. The result is sorted by Title, so the front
        /// insertion done in Save is not the order callers see.
        /// </summary>
        public List<BuildPreviewModel> GetLocalBuildList()
        {
            var favs = SharedPreferences.GetString("BUILD_LIST", null);
            if (string.IsNullOrEmpty(favs)) return new List<BuildPreviewModel>();

            return JsonConvert.DeserializeObject<List<BuildPreviewModel>>(favs).OrderBy(b => b.Title).ToList();
        }

        /// <summary>
        /// Only the preview entry is dropped; the build's own JSON under its id key stays in
        /// storage. The list is written back in the title order that GetLocalBuildList returned.
        /// </summary>
        public void Remove(BuildPreviewModel removeBuild)
        {
            var newList = GetLocalBuildList();

            newList.RemoveAll(b => b.Id == removeBuild.Id);

            var editor = SharedPreferences.Edit();
            var serialized = JsonConvert.SerializeObject(newList);
            editor.PutString("BUILD_LIST", serialized);
            editor.Commit();
        }

        /// <summary>
        /// The build JSON and the updated preview list go into one editor and one Commit. Removing
        /// any entry with the same id before inserting means that saving again renames the build
        /// rather than adding a duplicate.
        /// </summary>
        public void Save(BuildModel build)
        {
            var serialized = JsonConvert.SerializeObject(build);

            var editor = SharedPreferences.Edit();

            editor.PutString(build.OfflineId, serialized);

            var newList = GetLocalBuildList();
            newList.RemoveAll(b => b.Id == build.OfflineId);
            newList.Insert(0, new BuildPreviewModel { Id = build.OfflineId, Title = build.Title });

            var serializedList = JsonConvert.SerializeObject(newList);
            editor.PutString("BUILD_LIST", serializedList);
            editor.Commit();
        }

        public List<SkillModel> GetSkillsList()
        {
            return DatabaseModel.Skills;
        }

        /// <summary>
        /// Each decoration counts as level 1 of its skill. Two decorations with the same skill give
        /// two entries rather than one entry at level 2. Decorations that GetDecoration cannot
        /// resolve are skipped.
        /// </summary>
        public List<ArmorSkillJoined> GetSkills(Decoration[] decos)
        {
            var result = new List<ArmorSkillJoined>();
            if (decos == null) return result;

            foreach (var deco in decos)
            {
                var decoration = GetDecoration(deco);
                if (decoration != null)
                {
                    var skill = new ArmorSkillJoined
                    {
                        SkillId = decoration.Skill.Id,
                        SkillGroupId = decoration.Skill.SkillGroupId,
                        SkillName = decoration.Skill.Name,
                        SkillLevel = 1
                    };

                    result.Add(skill);
                }
            }

            return result;
        }

        /// <summary>
        /// These are deferred LINQ GroupBy queries built in LoadDatabase, so each SingleOrDefault
        /// over them groups the whole source list again.
        /// </summary>
        static IEnumerable<IGrouping<int, ArmorItemGem>> gemGroupedByArmor;
        static IEnumerable<IGrouping<int, ArmorSkillModel>> skillGroupedByArmor;
        static IEnumerable<IGrouping<Slots, ArmorModel>> armorGroupedBySlot;

        /// <summary>
        /// Gives an empty list for a null model, an unloaded catalogue or an armor that has no
        /// skill rows.
        /// </summary>
        public  List<ArmorSkillJoined> GetSkills(ArmorModel model)
        {
            if (model == null) return new List<ArmorSkillJoined>();

            var grouped = skillGroupedByArmor?.SingleOrDefault(x => x.Key == model.Id);
            if(grouped == null) return new List<ArmorSkillJoined>();

            return GetSkills(grouped.ToList());
        }

        /// <summary>
        /// A null armor gives an empty list, but an armor without gem rows, or an unloaded
        /// catalogue, gives null, so callers see both cases.
        /// </summary>
        public List<ArmorItemGem> GetSlots(ArmorModel armor)
        {
            if (armor == null) return new List<ArmorItemGem>();

            var gems = gemGroupedByArmor?.SingleOrDefault(x => x.Key == armor.Id);
            if (gems == null) return null;

            return gems.ToList();
        }

        /// <summary>
        /// Copies the id, armor and level from each row. The skill's name and group id come from
        /// two separate lookups in Skills by SkillId.
        /// </summary>
        public List<ArmorSkillJoined> GetSkills(List<ArmorSkillModel> skillIds)
        {
            var result = new List<ArmorSkillJoined>();
            if (skillIds == null) return result;

            foreach (var skill in skillIds)
            {
                var armorSkillJoined = new ArmorSkillJoined();
                armorSkillJoined.SkillId = skill.SkillId;
                armorSkillJoined.ArmorId = skill.ArmorItemId;
                armorSkillJoined.SkillLevel = skill.Level;
                armorSkillJoined.SkillName = DatabaseModel.Skills.FirstOrDefault(s => s.Id == skill.SkillId).Name;
                armorSkillJoined.SkillGroupId = DatabaseModel.Skills.FirstOrDefault(s => s.Id == skill.SkillId).SkillGroupId;

                result.Add(armorSkillJoined);

            }

            return result;
        }

        /// <summary>
        /// The decoration slot offers every skill. For other slots, only skills that appear on at
        /// least one armor of that slot are returned, in the order of Skills. GetArmors also fills
        /// skill and gem data on every armor of the slot as a side effect.
        /// </summary>
        public List<SkillModel> GetSkillsList(Slots slot)
        {
            if (slot == Slots.Decoration) return DatabaseModel.Skills;

            var armors = GetArmors(slot).Select(armor => armor.Id);

            var allSkillIdsFromArmorsBySlot = DatabaseModel.ArmorSkills.Where(askill => armors.Contains(askill.ArmorItemId)).Select(arm => arm.SkillId).Distinct();
            var skills = DatabaseModel.Skills.Join(allSkillIdsFromArmorsBySlot, arg => arg.Id, arg => arg, (arg1, arg2) => arg1).ToList();

            return skills;
        }

        /// <summary>
        /// Returns null when no skill has this id.
        /// </summary>
        public SkillModel GetSkill(int key)
        {
            return DatabaseModel.Skills.FirstOrDefault(s => s.Id == key);
        }

        /// <summary>
        /// An unknown or empty id returns a fresh BuildModel and logs an analytics event; nothing
        /// is stored until Save is called.
        /// </summary>
        public BuildModel Get(string id)
        {
            var build = SharedPreferences.GetString(id, null);
            if (string.IsNullOrEmpty(build))
            {
                MainActivity.firebaseAnalytics.LogEvent("NEW BUILD CREATED", null);
                return new BuildModel();
            }

            return JsonConvert.DeserializeObject<BuildModel>(build);
        }

        /// <summary>
        /// Returns null for a null id or an id not in the catalogue.
        /// </summary>
        public ArmorModel GetArmor(ArmorIds armorId)
        {
            if (armorId == null) return null;

            var armor = DatabaseModel.Armors.FirstOrDefault(a => a.Id == armorId.Id);
            return armor;
        }

        /// <summary>
        /// Unlike the other grouping reads, this one has no null check, so it needs LoadDatabase to
        /// have run. It sets ArmorSkillJoined and ArmorItemGems on the ArmorModel objects held in
        /// DatabaseModel.Armors, so the changes persist and are recomputed on each call.
        /// ArmorItemGems becomes null for an armor with no gems.
        /// </summary>
        public List<ArmorModel> GetArmors(Slots slot)
        {
            var armorsOfSlot = armorGroupedBySlot.SingleOrDefault(x => x.Key == slot);
            if (armorsOfSlot == null) return new List<ArmorModel>();
            var armorList = armorsOfSlot.ToList();

            foreach (var armor in armorList)
            {
                armor.ArmorSkillJoined = GetSkills(skillGroupedByArmor?.SingleOrDefault(x => x.Key == armor.Id)?.ToList());
                armor.ArmorItemGems = gemGroupedByArmor?.SingleOrDefault(x => x.Key == armor.Id)?.ToList();

                if (armor.Name.Contains("Beta"))
                {
                    armor.ToString();
                }
            }

            return armorList;
        }

        /// <summary>
        /// Each table is serialized under its own key, and the version stored after them is
        /// compared through DatabaseVersion.
        /// </summary>
        public void SaveDatabase(DatabaseModel db, int version)
        {
            var editor = SharedPreferences.Edit();

            editor.PutString("ARMORS", JsonConvert.SerializeObject(db.Armors));
            editor.PutString("SKILLS", JsonConvert.SerializeObject(db.Skills));
            editor.PutString("ARMOR_SKILLS", JsonConvert.SerializeObject(db.ArmorSkills));
            editor.PutString("SKILL_GROUPS", JsonConvert.SerializeObject(db.SkillGroups));
            editor.PutString("ARMOR_ITEM_GEMS", JsonConvert.SerializeObject(db.ArmorItemGems));
            editor.PutString("DECORATIONS", JsonConvert.SerializeObject(db.Decorations));
            editor.PutString("SET_BONUS", JsonConvert.SerializeObject(db.SetBonuses));
            editor.PutString("HAS_SET_BONUS", JsonConvert.SerializeObject(db.HasSetBonuses));

            // The catalogue commits first and the version after it, through DatabaseVersion's own
            // editor; if the process stops between the two commits, the old version stays and the
            // next start downloads the database again.
            editor.Commit();
            DatabaseVersion = version;
        }

         /// <summary>
         /// Replaces the shared static model for all instances. Each table is read from the key
         /// that SaveDatabase wrote and copied into a new list, so every table needs to have been
         /// saved before this runs.
         /// </summary>
         internal void LoadDatabase()
        {
            DatabaseModel = new DatabaseModel();
            var serialized = SharedPreferences.GetString("ARMORS", string.Empty);
            var deserialized = JsonConvert.DeserializeObject<List<ArmorModel>>(serialized);
            DatabaseModel.Armors = new List<ArmorModel>(deserialized);


            var serialized2 = SharedPreferences.GetString("SKILLS", string.Empty);
            var deserialized2 = JsonConvert.DeserializeObject<List<SkillModel>>(serialized2);
            DatabaseModel.Skills = new List<SkillModel>(deserialized2);

            var serialized3 = SharedPreferences.GetString("ARMOR_SKILLS", string.Empty);
            var deserialized3 = JsonConvert.DeserializeObject<List<ArmorSkillModel>>(serialized3);
            DatabaseModel.ArmorSkills = new List<ArmorSkillModel>(deserialized3);

            var serialized4 = SharedPreferences.GetString("SKILL_GROUPS", string.Empty);
            var deserialized4 = JsonConvert.DeserializeObject<List<SkillGroup>>(serialized4);
            DatabaseModel.SkillGroups = new List<SkillGroup>(deserialized4);

            var serialized5 = SharedPreferences.GetString("ARMOR_ITEM_GEMS", string.Empty);
            var deserialized5 = JsonConvert.DeserializeObject<List<ArmorItemGem>>(serialized5);
            DatabaseModel.ArmorItemGems = new List<ArmorItemGem>(deserialized5);

            var serialized6 = SharedPreferences.GetString("DECORATIONS", string.Empty);
            var deserialized6 = JsonConvert.DeserializeObject<List<DecorationModel>>(serialized6);
            DatabaseModel.Decorations = new List<DecorationModel>(deserialized6);

            var serialized7 = SharedPreferences.GetString("SET_BONUS", string.Empty);
            var deserialized7 = JsonConvert.DeserializeObject<List<SetBonusModel>>(serialized7);
            DatabaseModel.SetBonuses = new List<SetBonusModel>(deserialized7);

            var serialized8 = SharedPreferences.GetString("HAS_SET_BONUS", string.Empty);
            var deserialized8 = JsonConvert.DeserializeObject<List<HasSetBonus>>(serialized8);
            DatabaseModel.HasSetBonuses = new List<HasSetBonus>(deserialized8);

            // Rebuilt only here, after the lists, so the groupings match the catalogue just
            // loaded.
            gemGroupedByArmor = DatabaseModel.ArmorItemGems?.GroupBy(g => g.ArmorId);
            skillGroupedByArmor = DatabaseModel.ArmorSkills?.GroupBy(s => s.ArmorItemId);
            armorGroupedBySlot = DatabaseModel.Armors?.GroupBy(a => a.Slot);
        }
    }
}
