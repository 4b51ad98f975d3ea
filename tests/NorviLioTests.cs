/*
 * Tests for the NorviLio program. One test drives SettingsForm directly through a subclass that
 * simulates a mouse drag. The other calls the program's entry point by reflection while console
 * output is redirected, then checks the printed text and the exit code.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DmtxLib;
using NorviLio;
using Xunit;

namespace Tests
{
    public class NorviLioTests
    {
        /// <summary>
        /// The subclass is needed because the mouse handlers are protected.
        /// </summary>
        class DraggedSettingsForm : SettingsForm
        {
            public void Drag(Point from, Point to)
            {
                // A press, one move and a release are sent in that order, which is the sequence
                // the form needs to register a drag.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            }
        }

        [Fact]
        public void SettingsWindowShowsTheLanguageMovesAndCloses()
        {
            DraggedSettingsForm form = new DraggedSettingsForm();
            form.SelectedLanguage = "ITALIAN";
            form.Show();
            // Pending window messages are processed before the form's state is checked.
            Application.DoEvents();
            Assert.Equal("ITALIAN", form.cmbLanguage.SelectedItem);
            Assert.NotNull(form.Icon);

            Point start = form.Location;
            form.Drag(new Point(10, 10), new Point(15, 12));
            // Dragging from (10,10) to (15,12) should move the form by the same offset, (5,2).
            Assert.Equal(new Point(start.X + 5, start.Y + 2), form.Location);

            ((Button)form.Controls["btnCloseLanguageWindow"]).PerformClick();
            // Clicking the close button is expected to dispose the form, not just hide it.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ProgramReadsALabelFile()
        {
            string file = Path.GetTempFileName();
            FuncDmtx.CreateDatamatrixImage("DATAMATRIX", 96, new ClassDatamatrixParams("Fcut01.plt,D120"), FuncDmtx.CUTTING_MANAGER_MODEL, file);
            TextWriter console = Console.Out;
            try
            {
                StringWriter output = new StringWriter();
                Console.SetOut(output);
                Assert.Equal(0, Main(file));
                // The code is printed unchanged after the type, separated by a space.
                Assert.Equal("DATAMATRIX Fcut01.plt,D120", output.ToString().Trim());

                output.GetStringBuilder().Clear();
                Assert.Equal(1, Main(file + ".missing"));
                // A missing file makes the program return 1 and print the exception message.
                Assert.StartsWith("DATAMATRIX READ FAILED: System.IO.FileNotFoundException", output.ToString());
            }
            finally
            {
                // The original console writer is restored so that output from later tests is not
                // captured here.
                Console.SetOut(console);
            }
        }

        static int Main(params string[] args)
        {
            // Main is not public, so it is reached through the assembly's EntryPoint. The
            // arguments are wrapped in an object array because Main takes a single string[]
            // parameter.
            return (int)typeof(SettingsForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }
    }
}
