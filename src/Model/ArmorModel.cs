/*
 * Armor record read from JSON, plus two computed members. Decorations queries StorageManager on
 * every read, and Slot maps the numeric slot id to the Slots enum.
 */
using System.Collections.Generic;
using System.Linq;
using GearManagerforMHW.Net;
using Newtonsoft.Json;

namespace GearManagerforMHW.Model
{
    public class ArmorModel
    {
        [JsonProperty("id")] public int Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("armor_slot_id")] public int ArmorSlotId { get; set; }
        [JsonIgnore] public List<ArmorSkillJoined> ArmorSkillJoined { get; set; }
        [JsonIgnore] public List<ArmorItemGem> ArmorItemGems { get; set; }
        /// <summary>
        /// A new StorageManager is built and queried on each access, and results are sorted by
        /// ascending Level. A null result becomes an empty list, so the property never returns
        /// null.
        /// </summary>
        [JsonIgnore] public List<ArmorItemGem> Decorations => 
            new StorageManager().GetSlots(this)?.OrderBy(d => d.Level)?.ToList() ?? new List<ArmorItemGem>();
        [JsonIgnore] public Slots Slot
        { 
            get
            {
                // Id 2 maps to Arms and id 3 to Chest. Any other unlisted id, 0 included, falls
                // back to Helm.
                switch (ArmorSlotId)
                {
                    case 1:
                        return Slots.Helm;
                    case 3:
                        return Slots.Chest;
                    case 2:
                        return Slots.Arms;
                    case 4:
                        return Slots.Waist;
                    case 5:
                        return Slots.Legs;
                    case 6:
                        return Slots.Charm;
                    default:
                        return Slots.Helm;
                }
            }
        }
    }
}
