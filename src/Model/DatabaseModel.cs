/*
 * JSON shapes for a full data dump. DatabaseModel holds one list per table, and the record classes
 * mirror rows linked by integer ids such as armor_item_id, skill_id and set_bonus_id. The tables
 * ArmorSkillModel and HasSetBonus link armors to skills and to set bonuses. DecorationJoined,
 * ArmorSkillRecap and ArmorSkillJoined carry no JSON attributes. Each of these joined classes
 * holds fields from several records, such as a decoration next to its SkillModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GearManagerforMHW.Model
{
    public class DatabaseModel
    {
        [JsonProperty("armors")] public List<ArmorModel> Armors { get; set; }
        [JsonProperty("skills")] public List<SkillModel> Skills { get; set; }
        [JsonProperty("armorSkills")] public List<ArmorSkillModel> ArmorSkills { get; set; }
        [JsonProperty("skill_group")] public List<SkillGroup> SkillGroups { get; set; }
        [JsonProperty("armor_item_gem")] public List<ArmorItemGem> ArmorItemGems { get; set; }
        [JsonProperty("decoration_item")] public List<DecorationModel> Decorations { get; set; }
        [JsonProperty("set_bonus")] public List<SetBonusModel> SetBonuses { get; set; }
        [JsonProperty("set_bonus_has_armor_item")] public List<HasSetBonus> HasSetBonuses { get; set; } 
     
    }

    /// <summary>
    /// Each row links one armor item to one set bonus, so an armor in several bonuses appears in
    /// several rows.
    /// </summary>
    public class HasSetBonus
    {
        [JsonProperty("set_bonus_id")]
        public int SetBonusId { get; set; }
        [JsonProperty("armor_item_id")]
        public int ArmorItemId { get; set; }
    }

    public class SetBonusModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("skill_id")]
        public int SkillId { get; set; }
        [JsonProperty("min_items_count")]
        public int MinItemsCount { get; set; }
    }

    public class DecorationJoined
    {
        /// <summary>
        /// DecorationChooserFragment sets this to -1 to mean the slot was cleared.
        /// </summary>
        public int DecorationId { get; set; }
        public string DecorationName { get; set; }
        public int DecorationSize { get; set; }
        /// <summary>
        /// Slot position, filled in by the chooser fragment just before the result is passed back.
        /// </summary>
        public int Index { get; set; }
        public SkillModel Skill { get; set; }
    }

    public class DecorationModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("skill_id")]
        public int SkillId { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("size")]
        public int Size { get; set; }
    }

    public class ArmorItemGem
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        /// <summary>
        /// Mapped from armor_item_id, so it refers to ArmorModel.Id.
        /// </summary>
        [JsonProperty("armor_item_id")]
        public int ArmorId { get; set; }
        [JsonProperty("level")]
        public int Level { get; set; }
    }

    public class SkillGroup
    {
        [JsonProperty("id")]
        public int Id { get; set; }
    }

    public class ArmorSkillModel
    {
        /// <summary>
        /// One row for each armor and skill pair, with the skill level that the armor grants.
        /// </summary>
        [JsonProperty("armor_item_id")] public int ArmorItemId { get; set; }
        [JsonProperty("skill_id")] public int SkillId { get; set; }
        [JsonProperty("level")] public int Level { get; set; }
    }

    public class SkillModel
    {
        [JsonProperty("id")] public int Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("max_level")] public int MaxLevel { get; set; }
        /// <summary>
        /// Nullable, so a skill with no group deserializes as null rather than 0.
        /// </summary>
        [JsonProperty("skill_group_id")] public int? SkillGroupId { get; set; }
        /// <summary>
        /// The setter is internal, so code outside the assembly cannot set it. Json.NET still fills
        /// it from description because of the JsonProperty attribute.
        /// </summary>
        [JsonProperty("description")] public string Description { get; internal set; }
    }

    public class ArmorSkillRecap
    {
        public int Id { get; set; }
        public int? SkillGroupId { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public int MaxLevel { get; set; }
    }

    public class ArmorSkillJoined
    {
        public int SkillId { get; set; }
        public int ArmorId { get; set; }
        public string SkillName { get; set; }
        public int? SkillGroupId { get; set; }
        /// <summary>
        /// Built on each read; for example, SkillName "Guard" with SkillLevel 2 gives "Guard 2".
        /// </summary>
        public string CombinedName => SkillName + " " + SkillLevel;
        public int SkillLevel { get; set; }
    }
}
