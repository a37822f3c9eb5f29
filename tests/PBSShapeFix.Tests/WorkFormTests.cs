/*
 * drives the whole program through its window the way a user would, with no direct calls into its
 * code. Each test writes a PBS text file to a temp folder and starts the program on its own
 * thread. A timer answers the file dialog and records which message box appears. The test then
 * checks the file's bytes or sections. One test also rewrites the shipped template.txt for its run
 * and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PBSShapeFix.Tests
{
    public class WorkFormTests
    {
        // runs the program as Program.Main does, from a working folder other than its own, answering the file dialog
        // with the given file and button, and returns the title of the message box it shows ("Success" or "Error"), or null if it shows none
        static string RunProgram(string fileName, string button)
        {
            // the temp folder is not the program folder, so any relative path the program uses to
            // find template.txt would fail here.
            Environment.CurrentDirectory = Path.GetTempPath();
            string shown = null;
            var thread = new Thread(() =>
            {
                // a Windows Forms timer ticks on this thread's message loop, so it can touch the
                // dialog and message box that the program opens on the same thread.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Text.StartsWith("Please choose"))
                        {
                            // the first combo box with the DropDown style is taken as the editable
                            // file-name box; its text is set before the button is clicked.
                            Find<ComboBox>(form).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                            Find<Button>(form).First(b => b.Text == button).PerformClick();
                        }
                        else if (form.Text == "Success" || form.Text == "Error")
                        {
                            shown = form.Text;
                            form.Close();
                        }
                    }
                };
                timer.Start();
                Application.Run(new WorkForm());
                timer.Stop();
            });
            // Windows Forms and its common dialogs need a single-threaded apartment, and the
            // thread's apartment must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // waits up to 60 seconds; a program that never leaves Application.Run fails the test
            // instead of hanging it.
            Assert.True(thread.Join(60000), "the program did not close");
            return shown;
        }

        /// <summary>
        /// searches depth-first and keeps descending below a match, so nested controls of type T
        /// are also yielded.
        /// </summary>
        static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found) { yield return found; }
                foreach (var inner in Find<T>(child)) { yield return inner; }
            }
        }

        /// <summary>
        /// builds one bracketed section whose Name and InternalName are both internalName; the
        /// extra fields are appended after Pokedex and must end with their own newline.
        /// </summary>
        static string Species(int id, string internalName, string fields)
        {
            return "[" + id + "]\nName=" + internalName + "\nInternalName=" + internalName + "\nType1=NORMAL\n" +
                "BaseStats=45,49,50,46,65,66\nGenderRate=Female50Percent\nGrowthRate=Medium\nBaseEXP=64\n" +
                "EffortPoints=0,0,0,1,2,0\nRareness=45\nHappiness=70\nAbilities=RUNAWAY\nMoves=1,TACKLE,5,GROWL\n" +
                "Compatibility=Field\nStepsToHatch=5355\nHeight=0.7\nWeight=6.9\nColor=Brown\nKind=Test\nPokedex=A test.\n" +
                fields;
        }

        /// <summary>
        /// every test writes into the same temp subfolder, overwriting any earlier file with that
        /// name.
        /// </summary>
        static string WriteFile(string name, string text)
        {
            var dir = Path.Combine(Path.GetTempPath(), "PBSShapeFix.Tests");
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void CancelClosesTheProgramAndWritesNothing()
        {
            var text = Species(1, "BULBASAUR", "");
            var path = WriteFile("cancel.txt", text);

            Assert.Null(RunProgram(path, "Cancel"));
            Assert.Equal(text, File.ReadAllText(path));
        }

        [Fact]
        public void InvalidPbsShowsErrorAndLeavesTheFileAsItWas()
        {
            var notPbs = WriteFile("notpbs.txt", "just some notes\n");
            var badStats = WriteFile("badstats.txt",
                Species(1, "BULBASAUR", "") + Species(2, "IVYSAUR", "").Replace("BaseStats=45,49,50,46,65,66", "BaseStats=60,62,63,x,80,80"));
            var before = new[] { File.ReadAllBytes(notPbs), File.ReadAllBytes(badStats) };

            Assert.Equal("Error", RunProgram(notPbs, "Open"));
            Assert.Equal("Error", RunProgram(badStats, "Open"));
            // comparing bytes also catches a rewrite that changes only line endings.
            Assert.Equal(before[0], File.ReadAllBytes(notPbs));
            Assert.Equal(before[1], File.ReadAllBytes(badStats));
        }

        [Fact]
        public void AddsTemplateShapesAndWritesThePbsBack()
        {
            var path = WriteFile("pokemon.txt",
                Species(1, "BULBASAUR", "Height=1.0\nEvolutions=IVYSAUR,Level,16,VENUSAUR,Level,32\n").Replace("Height=0.7\n", "").Replace("Medium", "Parabolic") +
                Species(2, "IVYSAUR", "Shape=5\n") +
                Species(3, "EEVEE", "Shape=0\n") +
                Species(4, "NOTINTEMPLATE", ""));

            // the template beside the program, saved with a blank line and a newline at its end
            var template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "template.txt");
            var shipped = File.ReadAllText(template);
            // adds a CRLF blank line before the IVYSAUR entry and a trailing newline, so the run
            // must accept both.
            File.WriteAllText(template, shipped.Replace("\nIVYSAUR=", "\r\n\r\nIVYSAUR=") + "\r\n");
            try { Assert.Equal("Success", RunProgram(path, "Open")); }
            finally { File.WriteAllText(template, shipped); }
            // removing \r and splitting on '[' leaves an empty piece before the first header, so
            // four sections give 5 pieces.
            var sections = File.ReadAllText(path).Replace("\r", "").Split('[');
            Assert.Equal(5, sections.Length);
            // BULBASAUR had no Shape, IVYSAUR keeps 5, EEVEE's 0 becomes 8, and NOTINTEMPLATE is
            // expected to hold Shape=0.
            Assert.Contains("\nShape=8\n", sections[1]);
            Assert.Contains("\nShape=5\n", sections[2]);
            Assert.Contains("\nShape=8\n", sections[3]);
            Assert.Contains("\nShape=0\n", sections[4]);
            Assert.Contains("\nBaseStats=45,49,50,46,65,66\n", sections[1]);
            Assert.Contains("\nEffortPoints=0,0,0,1,2,0\n", sections[1]);
            // Parabolic is expected as MediumSlow and Medium as MediumFast, while stats,
            // evolutions and moves stay unchanged.
            Assert.Contains("\nGrowthRate=MediumSlow\n", sections[1]);
            Assert.Contains("\nGrowthRate=MediumFast\n", sections[2]);
            Assert.Contains("\nEvolutions=IVYSAUR,Level,16,VENUSAUR,Level,32\n", sections[1]);
            Assert.Contains("\nHeight=1.0\n", sections[1]);
            Assert.Contains("\nMoves=1,TACKLE,5,GROWL\n", sections[4]);
        }
    }
}
