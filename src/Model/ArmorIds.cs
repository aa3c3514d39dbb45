/*
 * Holds an armor piece's id along with its decorations, each recorded by id and size.
 */
namespace GearManagerforMHW.Model
{
    public class ArmorIds
    {
        public int Id { get; set; }
        public Decoration[] Decorations { get; set; }
    }

    public class Decoration
    {
        public int Id { get; set; }
        public int Size { get; set; }
    }
}
