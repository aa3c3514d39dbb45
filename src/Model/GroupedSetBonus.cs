/*
 * Pairs a set bonus with an id and a count. Name reads through to the wrapped model, Skill is
 * looked up through a new StorageManager on each access, and SkillLevel is always 1.
 */
using GearManagerforMHW.Net;

namespace GearManagerforMHW.Model
{
    public class GroupedSetBonus
    {
        public int Id { get; set; }
        public int Count { get; set; }
        public SetBonusModel SetBonusModel { get; set; }
        public string Name => SetBonusModel.Name;

        public SkillModel Skill =>
            new StorageManager().GetSkill(SetBonusModel.SkillId);

        public int SkillLevel => 1;
    }
}
