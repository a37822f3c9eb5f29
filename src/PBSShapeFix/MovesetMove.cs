/*
 * Pairs a learn level with a move name; WorkForm builds these from Moves= level,name pairs and
 * writes them back in list order.
 */
namespace PBSShapeFix
{
    public class MovesetMove
    {
        public int Level { get; set; } = 0;

        public string Name { get; set; } = null;

        public string Display
        {
            get => Level.ToString() + " : " + Name;
        }

        public MovesetMove(int Level, string Name)
        {
            this.Level = Level;
            this.Name = Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
