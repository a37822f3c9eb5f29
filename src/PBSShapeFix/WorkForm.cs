/*
 * Runs once when the form loads: it asks for a pokemon.txt file, parses each [ID] section into a
 * Pokemon, fills every Shape that is zero or below from a template.txt map keyed by internal name,
 * then rewrites the whole file and exits. The parser returns either a List<Pokemon> or an error
 * string, so the caller tests the type before casting. Parser and writer share one stat order:
 * parsing moves the fourth stat to the end, and Pokemon.InternalBaseStats and InternalEffortPoints
 * put it back when writing. Split, Int, IsNull, Join and FloatString do the field extraction and
 * formatting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace PBSShapeFix
{
    public class WorkForm : Form
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        IContainer components;

        public WorkForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every path through this handler ends by closing the form and exiting, so the form never
        /// becomes interactive.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog();
            ofd.InitialDirectory = Application.StartupPath;
            ofd.Title = "Please choose a \"pokemon.txt\" PBS file to add shapes to";
            ofd.Filter = "Text Files (*.txt)|*.txt";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The result is a string holding the message when any check or field fails,
                // otherwise the parsed list.
                var decompiled = DecompilePokemon(ofd.FileName);
                if (decompiled is string) // error
                {
                    MessageBox.Show(decompiled.ToString() + "\n\nYour PBS does not seem to be valid (aside from the Shape field), and thus the program cannot implement Shape fields.\nPlease ensure the PBS is valid and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The return stops the handler from going on to cast and use an error string
                    // as a list.
                    Close();
                    Application.Exit();
                    return;
                }
                // This cast always succeeds here, because the parser's only non-string result is a
                // List<Pokemon>.
                var pkmns = decompiled as List<Pokemon>;
                // get the template shapes
                var template_entries = new Dictionary<string, int>();
                // The template is read from the program's own folder, not from the folder of the
                // chosen PBS file, and no catch surrounds this read.
                var sr = new StreamReader(File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "template.txt")));
                var str = sr.ReadToEnd();
                sr.Close();
                // Splitting on both '\r' and '\n' with RemoveEmptyEntries accepts CRLF or LF
                // endings and skips blank lines.
                var entries = str.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                foreach (var entry in entries)
                {
                    // Each template line must be key=value; for example "ABC=3" gives key "ABC"
                    // and value 3. A line without '=' throws on index [1], and a non-numeric value
                    // throws in Convert.ToInt32.
                    var key = entry.Split('=')[0];
                    var value = Int(entry.Split('=')[1]);
                    // Dictionary.Add throws on a repeated key, so each internal name may appear
                    // only once; matching uses the default comparer and so is case-sensitive.
                    template_entries.Add(key, value);
                }
                // now iterate through the pokemon files, and if the iname is in the template, set it to the template's value
                for (int p = 0; p < pkmns.Count; p++)
                {
                    // Only a Shape of zero or below is replaced; a positive Shape= value already
                    // in the file is kept. A species with no Shape line parses as 0 and so
                    // qualifies.
                    if (pkmns[p].Shape <= 0)
                    {
                        // A species missing from the template keeps 0, and the writer still emits
                        // Shape=0 for it.
                        if (template_entries.ContainsKey(pkmns[p].InternalName))
                        {
                            pkmns[p].Shape = template_entries[pkmns[p].InternalName];
                        }
                    }
                }
                // The same file is overwritten. Every field is regenerated in the writer's fixed
                // order, so order and number formatting can change, not just Shape.
                CompilePokemon(pkmns, ofd.FileName); // update the file
                MessageBox.Show("Successfully added appropriate Shape values to your PBS.\nThe program will now close.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                Application.Exit();
            }
            else
            {
                Close();
                Application.Exit();
            }
        }

        /// <summary>
        /// Stops at the first field that fails and returns its message; no partial list is ever
        /// returned.
        /// </summary>
        object DecompilePokemon(string filename)
        {
            if (!File.Exists(filename))
            {
                return string.Format("Could not find part of the path \"{0}\"", filename);
            }
            var sr = new StreamReader(File.OpenRead(filename));
            var str = sr.ReadToEnd();
            sr.Close();
            // The file is accepted only when all four markers appear somewhere in it.
            if (!(str.Contains("[1]") && str.Contains("Type1=") && str.Contains("InternalName=") && str.Contains("Moves=")))
            {
                return string.Format("The given PBS file ({0}) does not seem to be a pokemon.txt PBS file.", filename);
            }
            var output = new List<Pokemon>();
            // A section begins at each '[', so no field value may contain '['. Element 0 is the
            // text before the first header, which the loop skips by starting at 1.
            var lines = str.Split('[').ToList();
            for (int l = 1; l < lines.Count; l++)
            {
                // index 0 is just a null artifact from beginning of file so just continue
                var line = lines[l];
                int id = 0;
                // The ID is the text before the first ']'; for example "12]\r\nName=..." yields
                // 12.
                try { id = Int(line.Split(']')[0]); }
                catch (Exception)
                {
                    // The message re-adds the '[' removed by the split, or uses the section index
                    // when the section is empty.
                    var other = line.Length > 0 ? '[' + line : l.ToString();
                    return string.Format("Failed to load ID for species {0}", other);
                }
                string Name = null;
                // The leading "\n" anchors each key to the start of a line, so "\nName=" cannot
                // match inside "InternalName=". Split throws when a key is absent, and the catch
                // turns that into the error message.
                try { Name = Split(line, "\nName=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load Name for species {0}", id);
                }
                string InternalName = null;
                try { InternalName = Split(line, "\nInternalName=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load InternalName for species {0}", id);
                }
                string Type1 = null;
                try { Type1 = Split(line, "\nType1=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load Type1 for species {0}", id);
                }
                string Type2 = null;
                // Optional keys are tested with Contains first, so an absent line leaves the
                // default value instead of causing an error.
                if (line.Contains("\nType2="))
                {
                    try { Type2 = Split(line, "\nType2=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load Type2 for species {0}", id);
                    }
                }
                var BaseStats = new List<int>();
                try
                {
                    foreach (var entry in Split(line, "\nBaseStats=", "\n").Split(','))
                    {
                        BaseStats.Add(Int(entry));
                    }
                }
                catch (Exception)
                {
                    return string.Format("Failed to load BaseStats for species {0}", id);
                }
                // move speed to the end, as this program uses a different arrangement
                int temp1 = BaseStats[3];
                BaseStats.RemoveAt(3);
                BaseStats.Add(temp1);
                string GenderRate = null;
                try { GenderRate = Split(line, "\nGenderRate=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load GenderRate for species {0}", id);
                }
                string GrowthRate = null;
                try { GrowthRate = Split(line, "\nGrowthRate=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load GrowthRate for species {0}", id);
                }
                // The names Parabolic and Medium are replaced by MediumSlow and MediumFast, so the
                // rewritten file carries those names.
                if (GrowthRate == "Parabolic") { GrowthRate = "MediumSlow"; }
                if (GrowthRate == "Medium") { GrowthRate = "MediumFast"; }
                int BaseEXP = 0;
                try { BaseEXP = Int(Split(line, "\nBaseEXP=", "\n")); }
                catch (Exception)
                {
                    return string.Format("Failed to load BaseEXP for species {0}", id);
                }
                var EffortPoints = new List<int>();
                try
                {
                    foreach (var entry in Split(line, "\nEffortPoints=", "\n").Split(','))
                    {
                        EffortPoints.Add(Int(entry));
                    }
                }
                catch (Exception)
                {
                    return string.Format("Failed to load EffortPoints for species {0}", id);
                }
                // move speed to the end, as this program uses a different arrangement
                int temp2 = EffortPoints[3];
                EffortPoints.RemoveAt(3);
                EffortPoints.Add(temp2);
                int Rareness = 0;
                try { Rareness = Int(Split(line, "\nRareness=", "\n")); }
                catch (Exception)
                {
                    return string.Format("Failed to load Rareness for species {0}", id);
                }
                int Happiness = 0;
                try { Happiness = Int(Split(line, "\nHappiness=", "\n")); }
                catch (Exception)
                {
                    return string.Format("Failed to load Happiness for species {0}", id);
                }
                var Moves = new List<MovesetMove>();
                try
                {
                    // The value is read as level,name pairs: "1,A,5,B" gives two moves. Stopping
                    // at Count - 1 drops an unpaired last item, and an empty value yields [""], so
                    // no moves.
                    var decompiled = Split(line, "\nMoves=", "\n").Split(',').ToList();
                    for (int i = 0; i < (decompiled.Count - 1); i += 2)
                    {
                        var level = Int(decompiled[i]);
                        var name = decompiled[i + 1];
                        Moves.Add(new MovesetMove(level, name));
                    }
                }
                catch (Exception)
                {
                    return string.Format("Failed to load Moves for species {0}", id);
                }
                var Compatibility = new List<string>();
                // String.Split never returns an empty array, so this list always has at least one
                // entry.
                try { Compatibility = Split(line, "\nCompatibility=", "\n").Split(',').ToList(); }
                catch (Exception)
                {
                    return string.Format("Failed to load Compatibility for species {0}", id);
                }
                // Padding to two entries with empty strings is harmless, because Join drops empty
                // items when the line is written.
                if (Compatibility.Count == 0) { Compatibility.Add(""); }
                if (Compatibility.Count == 1) { Compatibility.Add(""); }
                int StepsToHatch = 0;
                try { StepsToHatch = Int(Split(line, "\nStepsToHatch=", "\n")); }
                catch (Exception)
                {
                    return string.Format("Failed to load StepsToHatch for species {0}", id);
                }
                float Height = 0;
                // Parsing with the invariant culture means "0.7" is read with a dot whatever the
                // system locale is; the decimal is then narrowed to float.
                try { Height = (float)Convert.ToDecimal(Split(line, "\nHeight=", "\n"), CultureInfo.InvariantCulture); }
                catch (Exception)
                {
                    return string.Format("Failed to load Height for species {0}", id);
                }
                float Weight = 0;
                try { Weight = (float)Convert.ToDecimal(Split(line, "\nWeight=", "\n"), CultureInfo.InvariantCulture); }
                catch (Exception)
                {
                    return string.Format("Failed to load Weight for species {0}", id);
                }
                string Color = null;
                try { Color = Split(line, "\nColor=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load Color for species {0}", id);
                }
                string Kind = null;
                try { Kind = Split(line, "\nKind=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load Kind for species {0}", id);
                }
                string Pokedex = null;
                try { Pokedex = Split(line, "\nPokedex=", "\n"); }
                catch (Exception)
                {
                    return string.Format("Failed to load Pokedex for species {0}", id);
                }
                var Abilities = new List<string>();
                if (line.Contains("\nAbilities="))
                {
                    try { Abilities = Split(line, "\nAbilities=", "\n").Split(',').ToList(); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load Abilities for species {0}", id);
                    }
                }
                // After this padding the list always has at least two entries, so the writer's
                // Count > 0 check always passes. If the line is absent, an empty "Abilities=" line
                // is written.
                if (Abilities.Count == 0) { Abilities.Add(""); }
                if (Abilities.Count == 1) { Abilities.Add(""); }
                var HiddenAbilities = new List<string>();
                // The file key is the singular HiddenAbility; the writer uses the same key, so the
                // line round-trips.
                if (line.Contains("\nHiddenAbility="))
                {
                    try { HiddenAbilities = Split(line, "\nHiddenAbility=", "\n").Split(',').ToList(); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load HiddenAbilities for species {0}", id);
                    }
                }
                if (HiddenAbilities.Count == 0) { HiddenAbilities.Add(""); }
                if (HiddenAbilities.Count == 1) { HiddenAbilities.Add(""); }
                // EggMoves is not padded, so an absent line stays an empty list and the writer
                // omits it.
                var EggMoves = new List<string>();
                if (line.Contains("\nEggMoves="))
                {
                    try { EggMoves = Split(line, "\nEggMoves=", "\n").Split(',').ToList(); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load EggMoves for species {0}", id);
                    }
                }
                string Habitat = null;
                if (line.Contains("\nHabitat="))
                {
                    try { Habitat = Split(line, "\nHabitat=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load Habitat for species {0}", id);
                    }
                }
                string RegionalNumbers = null;
                if (line.Contains("\nRegionalNumbers="))
                {
                    try { RegionalNumbers = Split(line, "\nRegionalNumbers=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load RegionalNumbers for species {0}", id);
                    }
                }
                // Absent optional strings stay null, and the writer's IsNull check then omits
                // them. An empty value is omitted too.
                string WildItemCommon = null;
                if (line.Contains("\nWildItemCommon="))
                {
                    try { WildItemCommon = Split(line, "\nWildItemCommon=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load WildItemCommon for species {0}", id);
                    }
                }
                string WildItemUncommon = null;
                if (line.Contains("\nWildItemUncommon="))
                {
                    try { WildItemUncommon = Split(line, "\nWildItemUncommon=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load WildItemUncommon for species {0}", id);
                    }
                }
                string WildItemRare = null;
                if (line.Contains("\nWildItemRare="))
                {
                    try { WildItemRare = Split(line, "\nWildItemRare=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load WildItemRare for species {0}", id);
                    }
                }
                // The writer omits these when they are 0, so an explicit "=0" line is dropped on
                // rewrite.
                int BattlerPlayerY = 0;
                if (line.Contains("\nBattlerPlayerY="))
                {
                    try { BattlerPlayerY = Int(Split(line, "\nBattlerPlayerY=", "\n")); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load BattlerPlayerY for species {0}", id);
                    }
                }
                int BattlerEnemyY = 0;
                if (line.Contains("\nBattlerEnemyY="))
                {
                    try { BattlerEnemyY = Int(Split(line, "\nBattlerEnemyY=", "\n")); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load BattlerEnemyY for species {0}", id);
                    }
                }
                int BattlerAltitude = 0;
                if (line.Contains("\nBattlerAltitude="))
                {
                    try { BattlerAltitude = Int(Split(line, "\nBattlerAltitude=", "\n")); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load BattlerAltitude for species {0}", id);
                    }
                }
                string FormName = null;
                if (line.Contains("\nFormName="))
                {
                    try { FormName = Split(line, "\nFormName=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load FormName for species {0}", id);
                    }
                }
                string Incense = null;
                if (line.Contains("\nIncense="))
                {
                    try { Incense = Split(line, "\nIncense=", "\n"); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load Incense for species {0}", id);
                    }
                }
                var Evolutions = new List<Evolution>();
                if (line.Contains("\nEvolutions="))
                {
                    try {
                        var decompiled = Split(line, "\nEvolutions=", "\n").Split(',').ToList();
                        // Entries must come in Species,Method,Parameter triples. A single entry,
                        // as from an empty value, passes this check and yields no evolutions
                        // because the loop bound is then negative.
                        if (decompiled.Count > 1 && (decompiled.Count % 3) != 0)
                        {
                            return string.Format("Failed to load Evolutions for species {0}", id);
                        }
                        for (int i = 0; i < (decompiled.Count - 2); i += 3)
                        {
                            var spec = decompiled[i];
                            var type = decompiled[i + 1];
                            var param = decompiled[i + 2];
                            // The constructor takes Method first, so the second item of the triple
                            // is passed before the first: "A,B,C" gives Species A, Method B,
                            // Parameter C.
                            Evolutions.Add(new Evolution(type, spec, param));
                        }
                    }
                    catch (Exception)
                    {
                        return string.Format("Failed to load Evolutions for species {0}", id);
                    }
                }
                int Shape = 0;
                // With no Shape line the value stays 0, which marks the species for filling from
                // the template.
                if (line.Contains("\nShape="))
                {
                    try { Shape = Int(Split(line, "\nShape=", "\n")); }
                    catch (Exception)
                    {
                        return string.Format("Failed to load Shape for species {0}", id);
                    }
                }
                var pokemon = new Pokemon(
                    id,
                    Name,
                    InternalName,
                    Type1,
                    Type2,
                    BaseStats,
                    GenderRate,
                    GrowthRate,
                    BaseEXP,
                    EffortPoints,
                    Rareness,
                    Happiness,
                    Moves,
                    Compatibility,
                    StepsToHatch,
                    Height,
                    Weight,
                    Color,
                    Kind,
                    Pokedex,
                    Abilities,
                    HiddenAbilities,
                    EggMoves,
                    Habitat,
                    RegionalNumbers,
                    WildItemCommon,
                    WildItemUncommon,
                    WildItemRare,
                    BattlerPlayerY,
                    BattlerEnemyY,
                    BattlerAltitude,
                    Evolutions,
                    FormName,
                    Incense,
                    Shape
                    );
                output.Add(pokemon);
            }
            // Species stay in file order, and the writer keeps that order.
            return output;
        }

        /// <summary>
        /// Writes every species section back to back in a fixed field order, with no blank lines
        /// between sections.
        /// </summary>
        public static void CompilePokemon(List<Pokemon> pokemon, string filename)
        {
            if (File.Exists(filename))
            {
                // File.OpenWrite does not truncate an existing file, so without this delete a
                // shorter output would leave the tail of the old text after it.
                File.Delete(filename);
            }
            var output = new StringBuilder();
            for (int i = 0; i < pokemon.Count; i++)
            {
                var p = pokemon[i];
                var section = new StringBuilder();
                // AppendLine ends each line with Environment.NewLine, which is CRLF on Windows.
                section.AppendLine(string.Format("[{0}]", p.ID));
                section.AppendLine(string.Format("Name={0}", p.Name));
                section.AppendLine(string.Format("InternalName={0}", p.InternalName));
                section.AppendLine(string.Format("Type1={0}", p.Type1));
                if (!IsNull(p.Type2))
                {
                    section.AppendLine(string.Format("Type2={0}", p.Type2));
                }
                // InternalBaseStats undoes the parser's reordering, restoring the file's stat
                // order.
                section.AppendLine(string.Format("BaseStats={0}", Join(p.InternalBaseStats)));
                section.AppendLine(string.Format("GenderRate={0}", p.GenderRate));
                section.AppendLine(string.Format("GrowthRate={0}", p.GrowthRate));
                section.AppendLine(string.Format("BaseEXP={0}", p.BaseEXP));
                section.AppendLine(string.Format("EffortPoints={0}", Join(p.InternalEffortPoints)));
                section.AppendLine(string.Format("Rareness={0}", p.Rareness));
                section.AppendLine(string.Format("Happiness={0}", p.Happiness));
                if (p.Abilities.Count > 0)
                {
                    section.AppendLine(string.Format("Abilities={0}", Join(p.Abilities)));
                }
                if (p.HiddenAbilities.Count > 0)
                {
                    section.AppendLine(string.Format("HiddenAbility={0}", Join(p.HiddenAbilities)));
                }
                // GetMoveString returns level,name pairs; for an empty move list it returns null,
                // which prints as an empty "Moves=".
                section.AppendLine(string.Format("Moves={0}", p.GetMoveString));
                if (p.EggMoves.Count > 0)
                {
                    section.AppendLine(string.Format("EggMoves={0}", Join(p.EggMoves)));
                }
                // Join drops the empty padding entries; if both are empty it returns null and the
                // line is "Compatibility=".
                section.AppendLine(string.Format("Compatibility={0}", Join(p.Compatibility)));
                section.AppendLine(string.Format("StepsToHatch={0}", p.StepsToHatch));
                // FloatString keeps a decimal point on whole numbers: 7 is written as "7.0", 0.7
                // as "0.7".
                section.AppendLine(string.Format("Height={0}", FloatString(p.Height)));
                section.AppendLine(string.Format("Weight={0}", FloatString(p.Weight)));
                section.AppendLine(string.Format("Color={0}", p.Color));
                // Shape is always written, even when it is still 0.
                section.AppendLine(string.Format("Shape={0}", p.Shape));
                if (!IsNull(p.Habitat))
                {
                    section.AppendLine(string.Format("Habitat={0}", p.Habitat));
                }
                if (!IsNull(p.RegionalNumbers))
                {
                    section.AppendLine(string.Format("RegionalNumbers={0}", p.RegionalNumbers));
                }
                section.AppendLine(string.Format("Kind={0}", p.Kind));
                section.AppendLine(string.Format("Pokedex={0}", p.Pokedex));
                if (!IsNull(p.WildItemCommon))
                {
                    section.AppendLine(string.Format("WildItemCommon={0}", p.WildItemCommon));
                }
                if (!IsNull(p.WildItemUncommon))
                {
                    section.AppendLine(string.Format("WildItemUncommon={0}", p.WildItemUncommon));
                }
                if (!IsNull(p.WildItemRare))
                {
                    section.AppendLine(string.Format("WildItemRare={0}", p.WildItemRare));
                }
                // Zero values are omitted. Note that EnemyY is written before PlayerY, the reverse
                // of the parse order.
                if (p.BattlerEnemyY != 0)
                {
                    section.AppendLine(string.Format("BattlerEnemyY={0}", p.BattlerEnemyY));
                }
                if (p.BattlerPlayerY != 0)
                {
                    section.AppendLine(string.Format("BattlerPlayerY={0}", p.BattlerPlayerY));
                }
                if (p.BattlerAltitude != 0)
                {
                    section.AppendLine(string.Format("BattlerAltitude={0}", p.BattlerAltitude));
                }
                if (p.Evolutions.Count > 0)
                {
                    section.Append("Evolutions=");
                    for (int e = 0; e < p.Evolutions.Count; e++)
                    {
                        // Each triple is written as Species,Method,Parameter, the order the parser
                        // reads.
                        section.Append(string.Format("{0},{1},{2}", p.Evolutions[e].Species, p.Evolutions[e].Method, p.Evolutions[e].Parameter));
                        if (e != p.Evolutions.Count - 1) { section.Append(","); }
                    }
                    section.AppendLine();
                }
                if (!IsNull(p.FormName))
                {
                    section.AppendLine(string.Format("FormName={0}", p.FormName));
                }
                if (!IsNull(p.Incense))
                {
                    section.AppendLine(string.Format("Incense={0}", p.Incense));
                }
                output.Append(section.ToString());
            }
            // StreamWriter over a stream uses UTF-8 without a byte-order mark.
            var sw = new StreamWriter(File.OpenWrite(filename));
            sw.Write(output);
            sw.Close();
        }

        /// <summary>
        /// Returns the text between the first SplitFrom and the next SplitTo, with '\r' removed:
        /// Split("x\nName=Bob\r\nType1=A", "\nName=") gives "Bob". It throws
        /// IndexOutOfRangeException when SplitFrom is absent, and only the first occurrence is
        /// used.
        /// </summary>
        public static string Split(string ToSplit, string SplitFrom, string SplitTo = "\n")
        {
            return ToSplit.Split(new string[] { SplitFrom }, StringSplitOptions.None)[1].Split(new string[] { SplitTo }, StringSplitOptions.None)[0].Replace("\r", "");
        }

        public static int Int<T>(T arg)
        {
            // Strings are parsed, throwing FormatException on non-digits and OverflowException
            // beyond int range; a null argument gives 0.
            return Convert.ToInt32(arg);
        }

        public static bool IsNull<T>(T str)
        {
            // A null reference or an empty string counts as null. A value type such as int 0 never
            // does, so a zero passes the check.
            if (str == null) { return true; }
            return str is string && string.IsNullOrEmpty(str.ToString());
        }

        /// <summary>
        /// By default null and empty items are skipped before joining. When nothing remains the
        /// result is null, not "", and string.Format prints it as empty.
        /// </summary>
        public static string Join<T>(List<T> ToJoin, string Separator = ",", string property = null, bool clear_null = true) 
        {
            var cleared = new List<T>();
            foreach (var item in ToJoin)
            {
                if (!clear_null || !IsNull(item)) { cleared.Add(item); }
            }
            string ans = null;
            for (int i = 0; i < cleared.Count; i++)
            {
                if (IsNull(property))
                {
                    // Every caller here passes no property, so items are joined by their ToString.
                    ans += cleared[i].ToString();
                }
                else
                {
                    ans += cleared[i].GetType().GetMethod(property);
                }
                if (i != (cleared.Count - 1))
                {
                    ans += Separator;
                }
            }
            return ans;
        }

        /// <summary>
        /// Appends FromThis into ToThis and returns that same list object, so the first argument is
        /// modified.
        /// </summary>
        public static List<T> Join<T>(List<T> ToThis, List<T> FromThis)
        {
            foreach (var item in FromThis)
            {
                ToThis.Add(item);
            }
            return ToThis;
        }

        public static float Float<T>(T arg)
        {
            return (float)Convert.ToDouble(arg);
        }

        public static string FloatString<T>(T arg)
        {
            var ans = Float(arg);
            // Whole numbers get an explicit ".0": 12 becomes "12.0". Other values use the
            // invariant culture, so 1.5 becomes "1.5" and never "1,5".
            if (ans % 1 == 0) { return string.Format(CultureInfo.InvariantCulture, "{0}.0", ans); }
            return ans.ToString(CultureInfo.InvariantCulture);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing from code and it was created; the base
            // class releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WorkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "WorkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Working...";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
