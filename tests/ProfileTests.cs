/*
 * Checks whole-profile work in the main form. The tests cover saving and reopening, the code
 * editor, new profiles from an airport code, new slots with the slot search, score ranking,
 * taxiway drawing, the error log and the airport search. Each test opens a profile or starts the
 * form and presses menu items or buttons. It gives the dialogs their answers in order, then reads
 * the form's fields or the files written to paths built on Ui.Dir.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace gsx.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void Save_writes_a_profile_that_opens_again_the_same()
        {
            Form1 f = Ui.Open("Parking 6");
            f.CheckBox11.Checked = true;
            Ui.MouseUp(f.CheckBox11);
            string path = Path.Combine(Ui.Dir, "COPY-gsxmap.ini");
            // Saving through the save dialog is expected to clear sav and make the chosen path the
            // current file.
            Ui.Answer(() => f.Button24.PerformClick(), Ui.File_(f.SaveFileDialog1, path));
            Assert.False(f.sav);
            Assert.Equal(path, f.curf);
            f.parse(Path.Combine(Ui.Dir, "LOWW-gsxmap.ini"));
            f.parse(path);
            // The expression f.curgap = 5 sets the current slot and indexes gapa with it in one
            // step.
            Assert.Contains("barrier =1", f.gapa[f.curgap = 5]);
            Ui.Answer(() => f.Button24.PerformClick(), Ui.File_(f.SaveFileDialog1, path + "2"));
            // A second save of the reloaded copy must give the same bytes as the first save.
            Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(f.curf));
            f.CheckBox11.Checked = false;
            Ui.MouseUp(f.CheckBox11);
            // Unchecking marks the profile unsaved. Yes at the close prompt then saves to the last
            // path, path + "2", which then holds barrier =0.
            Assert.Equal(new[] { "Profile changes not saved.\r\n\r\nSave changes before exit?" }, Ui.Answer(() => f.Close(), DialogResult.Yes));
            Assert.Contains("barrier =0", File.ReadAllText(path + "2"));
        }

        [Fact]
        public void The_code_editor_applies_a_valid_edit_and_refuses_a_broken_one()
        {
            Form1 f = Ui.Open("Gate 103");
            Assert.Empty(Ui.Answer(() => f.Button11.PerformClick(), (Action<Form>)(fm =>
            {
                var t = (TextBox)fm.Controls[0];
                Assert.StartsWith("[gate 103]", t.Text);
                t.Text = t.Text.Replace("hasjetway = 1", "hasjetway = 0");
                ((Form4)fm).Button1.PerformClick();
            })));
            Assert.Contains("\r\nhasjetway = 0\r\n", f.gapa[f.curgap]);
            Assert.True(f.sav);
            // Adding a second section header makes the code invalid, so the slot is left
            // unchanged.
            Assert.Equal(new[] { "Code has not been applied" }, Ui.Answer(() => f.Button11.PerformClick(), (Action<Form>)(fm =>
            {
                ((Form4)fm).Texttmp.Text += "\r\n[gate 104]\r\n";
                ((Form4)fm).Button1.PerformClick();
            })));
            Assert.DoesNotContain("gate 104", f.gapa[f.curgap]);
        }

        [Fact]
        public void New_from_ICAO_makes_a_profile_from_the_airport_data()
        {
            Form1 f = Ui.Start();
            string path = Path.Combine(Ui.Dir, "LOWW-new.ini");
            // The answers go in order. LOW fails Form3's four-character check and OK dismisses
            // that message. Then loww passes and is upper-cased, and the save dialog gets the
            // path.
            var said = Ui.Answer(() => f.NewFromICAOToolStripMenuItem.PerformClick(), Ui.Type("LOW"), DialogResult.OK, Ui.Type("loww"), Ui.File_(f.SaveFileDialog1, path));
            Assert.Equal(new[] { "Enter ICAO of airport", "Profile uses non navdata And may contain slots Not recognised by GSX!" }, said);
            Assert.Contains("LOWW-new.ini", f.ListBox3.Items.Cast<string>());
            string s = File.ReadAllText(path);
            // Section headers are written in lower case, as in '[parking 41R]', while find_gate
            // takes 'Parking 41R'.
            Assert.StartsWith("[general]\r\ncreator = GSX Mapper\r\n\r\n[gate 21]\r\nhasjetway = 1\r\nparkingsystem = 1\r\n", s);
            Assert.Contains("\r\n[parking 41R]\r\nparkingsystem = 1\r\n", s);
            f.parse(path);
            Assert.True(f.find_gate("Parking 41R"));
            Assert.StartsWith("Possible Area located.", Ui.Answer(() => f.Button12.PerformClick()).Single());
            // The located area's position is stored in slt for the current slot; here it starts
            // with 48.1182.
            Assert.StartsWith("48.1182", f.slt[f.curgap]);
            // ZZZZ is expected to produce no profile at all.
            Assert.Equal(new[] { "Could Not create profile" }, Ui.Answer(() => f.NewFromICAOToolStripMenuItem.PerformClick(), Ui.Type("ZZZZ")));
        }

        [Fact]
        public void New_gate_is_added_with_the_template_and_check_slot_finds_it_or_not()
        {
            Form1 f = Ui.Open();
            Ui.Answer(() => f.NewGateParkingToolStripMenuItem.PerformClick(), Ui.Type("Gate 70"));
            Assert.Contains("Gate 70", f.ListBox1.Items.Cast<string>());
            f.find_gate("Gate 70");
            // gapa entries start after the opening bracket, so the new slot reads 'gate 70]'
            // followed by the template lines.
            Assert.Equal("gate 70]\r\nparkingsystem = Marshaller\r\nnopassengerbus = 1\r\nmaxwingspan = 36\r\n\r\n", f.gapa[f.curgap]);
            Assert.True(f.Button12.Visible);
            // For Gate 70 the search is expected to fail. For Gate 103 it stores a position
            // starting with 51.47113 in slt and leaves one polygon in overlayS.
            Assert.Equal(new[] { "Could Not find slot.\r\n\r\nSee Manual for solution." }, Ui.Answer(() => f.Button12.PerformClick()));
            f.find_gate("Gate 103");
            Assert.True(f.Button12.Visible);
            Assert.StartsWith("Possible Area located.", Ui.Answer(() => f.Button12.PerformClick()).Single());
            Assert.StartsWith("51.47113", f.slt[f.curgap]);
            Assert.Single(f.overlayS.Polygons);
        }

        [Fact]
        public void Scores_rank_the_slots_and_pick_one()
        {
            Form1 f = Ui.Open();
            f.CheckBox6.Checked = true;
            Ui.MouseUp(f.CheckBox6);
            Assert.Equal("Gate 101 Jetway (14)", f.ListBox15.Items[0]);
            // Every slot from the four lists is ranked except one, and the ranking fills both
            // picture boxes.
            Assert.Equal(f.ListBox1.Items.Count + f.ListBox2.Items.Count + f.ListBox7.Items.Count + f.ListBox8.Items.Count - 1, f.ListBox15.Items.Count);
            Assert.NotNull(f.PictureBox5.Image);
            Assert.NotNull(f.PictureBox6.Image);
            f.ListBox15.SelectedIndex = 1;
            Assert.Equal("Gate 102", f.ListBox1.SelectedItem);
        }

        [Fact]
        public void Taxiways_of_the_airport_are_drawn_and_removed()
        {
            Form1 f = Ui.Open();
            f.CheckBox17.Checked = true;
            // Resetting msg[11] to 0 makes the taxiway notice appear, and No answers its 'Show
            // this again?'.
            Module2.msg[11] = 0;
            Assert.Equal(new[] { "Taxiways are based on pre 2026 navdata\r\n\r\nShow this again?" }, Ui.Answer(() => Ui.MouseUp(f.CheckBox17), DialogResult.No));
            // Checking draws three taxiway routes on overlayK and adds that overlay to the map.
            // Unchecking takes the overlay off again.
            Assert.Equal(3, f.overlayK.Routes.Count);
            Assert.Contains(f.overlayK, f.GMapControl1.Overlays);
            f.CheckBox17.Checked = false;
            Ui.MouseUp(f.CheckBox17);
            Assert.DoesNotContain(f.overlayK, f.GMapControl1.Overlays);
        }

        [Fact]
        public void Error_log_opens_in_the_editor_and_airport_search_checks_the_code()
        {
            Form1 f = Ui.Start();
            Assert.Equal(new[] { "No log found" }, Ui.Answer(() => f.ErrorLogToolStripMenuItem.PerformClick()));
            File.WriteAllText(Module2.pthlg, "x");
            string editor = Path.Combine(Ui.Tmp, "NOTEPAD.EXE");
            // A shell script named NOTEPAD.EXE, placed first on PATH, writes its arguments to
            // NOTEPAD.EXE.out. The ':' separator and chmod tie this test to a Unix-like system.
            File.WriteAllText(editor, "#!/bin/sh\necho \"$@\" > \"$0.out\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + editor).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", Ui.Tmp + ":" + Environment.GetEnvironmentVariable("PATH"));
            f.ErrorLogToolStripMenuItem.PerformClick();
            // Waits up to 50 × 100 ms = 5 s for the script to run, then expects the log path as
            // its single argument.
            for (int i = 0; i < 50 && !File.Exists(editor + ".out"); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(Module2.pthlg + "\n", File.ReadAllText(editor + ".out"));
            f.TextBox13.Text = " LOW ";
            // ' LOW ' is refused after trimming leaves three letters, while EGLL passes without a
            // message.
            Assert.Equal(new[] { "Enter ICA0 of airport" }, Ui.Answer(() => f.Button23.PerformClick()));
            f.TextBox13.Text = "EGLL";
            Assert.Empty(Ui.Answer(() => f.Button23.PerformClick()));
        }
    }
}
