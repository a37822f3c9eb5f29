using System.Collections.Generic;
using System.Linq;

namespace PBSShapeFix
{
    /// <summary>
    /// One species section of a pokemon.txt PBS file. BaseStats and EffortPoints hold six values
    /// with speed last, and BST, EVYield and the Internal lists read indices 0 to 5, so they throw
    /// if fewer are present. Example: file BaseStats=1,2,3,4,5,6 is held as [1,2,3,5,6,4], and
    /// InternalBaseStats turns it back into 1,2,3,4,5,6 for writing. Moves and Compatibility have
    /// no initializer, so they are null unless the constructor sets them.
    /// </summary>
    public class Pokemon
    {
        // section header
        public int ID { get; set; } = 0;

        // display name
        public string Name { get; set; } = null;

        // what actually identifies the species, along with ID
        public string InternalName { get; set; } = null;

        // primary type
        public string Type1 { get; set; } = null;

        // secondary type
        public string Type2 { get; set; } = null;

        // hp at indices 0, attack at 1, defense at 2, special attack at 3, special defense at 4, and speed at 5  
        public List<int> BaseStats { get; set; } = new List<int>();

        // whether the pokemon is male, female, gender neutral, or a mix of both, and if its a mix the percentage of male to female
        public string GenderRate { get; set; } = null;

        // the speed at which the pokemon levels up, from Slow to Fast
        public string GrowthRate { get; set; } = null;

        // how much the pokemon gives when it is defeated in battle
        public int BaseEXP { get; set; } = 0;

        // how much the pokemon gives in EV when it is defeated in battle
        public List<int> EffortPoints { get; set; } = new List<int>();

        public int Rareness { get; set; } = 0;

        // how happy the pokemon is when you capture it
        public int Happiness { get; set; } = 0;

        // moveset - the level it is gained and what move gets gained
        public List<MovesetMove> Moves { get; set; }

        /// <summary>
        /// When loaded from a file this holds at least two entries, padded with empty strings that
        /// Join drops again on write.
        /// </summary>
        public List<string> Compatibility { get; set; }

        // the amount of steps until the egg hatches
        public int StepsToHatch { get; set; } = 0;

        // the pokemon's height
        public float Height { get; set; } = 0;

        // the pokemon's weight
        public float Weight { get; set; } = 0;

        // the color of the pokemon
        public string Color { get; set; } = null;

        // the kind of the pokemon shown in the pokedex
        public string Kind { get; set; } = null;

        // the entry of the pokemon in the pokedex
        public string Pokedex { get; set; } = null;

        // pokemon abilities - up to two
        public List<string> Abilities { get; set; } = new List<string>();

        // the hidden abilities of the pokemon
        public List<string> HiddenAbilities { get; set; } = new List<string>();

        // moves that can be learned from eggs
        public List<string> EggMoves { get; set; } = new List<string>();

        // environment the pokemon lives in
        public string Habitat { get; set; } = null;

        // additional pokedexes
        public string RegionalNumbers { get; set; } = null;

        // items held by the pokemon in wild encounters
        public string WildItemCommon { get; set; } = null;

        // ^
        public string WildItemUncommon { get; set; } = null;

        // ^
        public string WildItemRare { get; set; } = null;

        // where the pokemon sprite hovers around
        public int BattlerPlayerY { get; set; } = 0;

        // ^
        public int BattlerEnemyY { get; set; } = 0;

        // ^
        public int BattlerAltitude { get; set; } = 0;

        // the ways the pokemon evolves
        public List<Evolution> Evolutions { get; set; } = new List<Evolution>();

        // the variable form name of the pokemon
        public string FormName { get; set; } = null;

        // incense to summon the species
        public string Incense { get; set; } = null;

        // the shape - determines which pokedex silhouette is used to show up in lists
        public int Shape { get; set; } = 0;

        // total of all stats
        public int BST { get => BaseStats[0] + BaseStats[1] + BaseStats[2] + BaseStats[3] + BaseStats[4] + BaseStats[5]; }

        // total EVYield
        public int EVYield { get => EffortPoints[0] + EffortPoints[1] + EffortPoints[2] + EffortPoints[3] + EffortPoints[4] + EffortPoints[5]; }

        // internal base stat is arranged differently, with Speed before SpecialAttack
        public List<int> InternalBaseStats { get => new List<int>() { BaseStats[0], BaseStats[1], BaseStats[2], BaseStats[5], BaseStats[3], BaseStats[4] }; }

        // same with EVs
        public List<int> InternalEffortPoints { get => new List<int>() { EffortPoints[0], EffortPoints[1], EffortPoints[2], EffortPoints[5], EffortPoints[3], EffortPoints[4] }; }

        // returns the moveset in the order it is presented in the PBS
        public string GetMoveString {
            get {
                // Starts null, so an empty moveset yields null, which the writer prints as an
                // empty Moves= value. Example: moves (1,A) and (5,B) give "1,A,5,B".
                string output = null;
                for (int i = 0; i < Moves.Count; i++)
                {
                    output += Moves[i].Level.ToString() + ',' + Moves[i].Name;
                    // No comma after the last pair.
                    if (i != (Moves.Count - 1))
                    {
                        output += ',';
                    }
                }
                return output;
            }
        }

        /// <summary>
        /// Lists are stored as given, not copied, so the caller and this instance share them.
        /// </summary>
        public Pokemon(
            int ID,
            string Name,
            string InternalName,
            string Type1,
            string Type2,
            List<int> BaseStats,
            string GenderRate,
            string GrowthRate,
            int BaseEXP,
            List<int> EffortPoints,
            int Rareness,
            int Happiness,
            List<MovesetMove> Moves,
            List<string> Compatibility,
            int StepsToHatch,
            float Height,
            float Weight,
            string Color,
            string Kind,
            string Pokedex,
            List<string> Abilities,
            List<string> HiddenAbilities,
            List<string> EggMoves,
            string Habitat,
            string RegionalNumbers,
            string WildItemCommon,
            string WildItemUncommon,
            string WildItemRare,
            int BattlerPlayerY,
            int BattlerEnemyY,
            int BattlerAltitude,
            List<Evolution> Evolutions,
            string FormName,
            string Incense,
            int Shape
            )
        {
            this.ID = ID;
            this.Name = Name;
            this.InternalName = InternalName;
            this.Type1 = Type1;
            this.Type2 = Type2;
            this.BaseStats = BaseStats;
            this.GenderRate = GenderRate;
            this.GrowthRate = GrowthRate;
            this.BaseEXP = BaseEXP;
            this.EffortPoints = EffortPoints;
            this.Rareness = Rareness;
            this.Happiness = Happiness;
            this.Moves = Moves;
            this.Compatibility = Compatibility;
            this.StepsToHatch = StepsToHatch;
            this.Height = Height;
            this.Weight = Weight;
            this.Color = Color;
            this.Kind = Kind;
            this.Pokedex = Pokedex;
            this.Abilities = Abilities;
            this.HiddenAbilities = HiddenAbilities;
            this.EggMoves = EggMoves;
            this.Habitat = Habitat;
            this.RegionalNumbers = RegionalNumbers;
            this.WildItemCommon = WildItemCommon;
            this.WildItemUncommon = WildItemUncommon;
            this.WildItemRare = WildItemRare;
            this.BattlerPlayerY = BattlerPlayerY;
            this.BattlerEnemyY = BattlerEnemyY;
            this.BattlerAltitude = BattlerAltitude;
            this.Evolutions = Evolutions;
            this.FormName = FormName;
            this.Incense = Incense;
            this.Shape = Shape;
        }
    }
}
