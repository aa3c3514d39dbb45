/*
 * Lists the equipment positions: five armour pieces, a charm and decorations.
 */
namespace GearManagerforMHW.Model
{
    public enum Slots
    {
        Helm,
        Chest,
        Arms,
        Waist,
        Legs,
        Charm,
        Decoration
    }
}
