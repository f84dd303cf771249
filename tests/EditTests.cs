/*
 * Drives the main form's edit tab with simulated clicks, key presses and checkbox changes. The
 * tests check the slot text kept in gapa[curgap], the title mark, the markers and the indicator
 * colour. Edit opens a profile on a named slot and enters edit mode. Each test then selects items
 * by clicking map coordinates and applies, turns, removes or labels them with the form's buttons.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using Xunit;

namespace gsx.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Checking the tab and Module2.tabs here makes a failure to enter edit mode show up before
        /// any edit step runs.
        /// </summary>
        static Form1 Edit(string slot)
        {
            Form1 f = Ui.Open(slot);
            Ui.On(f.PictureBox3, "OnClick", EventArgs.Empty);
            Assert.Equal(2, f.TabControl1.SelectedIndex);
            Assert.Equal(2, Module2.tabs);
            return f;
        }

        [Fact]
        public void The_edit_icon_needs_a_slot()
        {
            Form1 f = Ui.Open();
            // Without a chosen slot, the edit icon only shows the prompt and the tab stays at 0. A
            // ListBox6 choice gets the same prompt.
            Assert.Equal(new[] { "Select a parking slot/gate." }, Ui.Answer(() => Ui.On(f.PictureBox3, "OnClick", EventArgs.Empty)));
            Assert.Equal(0, f.TabControl1.SelectedIndex);
            f.ListBox6.SelectedIndex = 0;
            Assert.Equal(new[] { "Select a parking slot/gate." }, Ui.Answer(() => Ui.MouseUp(f.ListBox6)));
        }

        [Fact]
        public void Placing_an_item_adds_its_line_and_marker()
        {
            Form1 f = Edit("Gate 103");
            // Choosing the first ListBox10 item prepares the key and turns on Module2.cros before
            // any map click.
            f.ListBox10.SelectedIndex = 0;
            Assert.Equal("pushbackleftpos = ", f.marker_.Text);
            Assert.True(Module2.cros);
            Ui.Click(f, new PointLatLng(51.4711, -0.4531));
            Assert.Equal(51.4711, f.to_point(f.TextBox4.Text).Lat, 4);
            Assert.True(f.Button15.Visible);
            string pos = f.TextBox4.Text;
            // Button15 appends the key, TextBox4's position and heading 0 as one line. It also
            // marks the title with *, adds one marker and clears cros.
            f.Button15.PerformClick();
            Assert.EndsWith("pushbackleftpos = " + pos + " 0\r\n", f.gapa[f.curgap]);
            Assert.EndsWith("*", f.Text);
            Assert.Single(f.overlayP.Markers);
            Assert.False(Module2.cros);
            // After Button26, the next placement is expected as a ';new_pos' line. The patterns
            // allow whatever extra digits the position text has.
            f.Button26.PerformClick();
            Ui.Click(f, new PointLatLng(51.4712, -0.4531));
            f.Button15.PerformClick();
            Assert.Matches(@"\r\n;new_pos = 51\.471\d* -0\.453\d* 0\r\n", f.gapa[f.curgap]);
            f.ListBox6.SelectedIndex = 1;
            Ui.MouseUp(f.ListBox6);
            Ui.Click(f, new PointLatLng(51.4713, -0.4531));
            Assert.True(f.Panel7.Visible && f.Button6.Visible);
            // With CheckBox3 on, the object from the second ListBox6 entry is written as a
            // vdgsobjectpos line ending in 9.5.
            f.CheckBox3.Checked = true;
            f.Button6.PerformClick();
            f.Button4.PerformClick();
            Assert.Matches(@"\r\nvdgsobjectpos = 51\.471\d* -0\.453\d* 9\.5\r\n", f.gapa[f.curgap]);
        }

        [Fact]
        public void A_selected_item_is_turned_and_applied()
        {
            Form1 f = Edit("Gate 101");
            Ui.Click(f, new PointLatLng(51.471250, -0.454570));
            Assert.Equal("stairsfrontpos", f.seltxt);
            Assert.True(f.Panel6.Visible);
            // Turning with Button1 twice (CheckBox4 on) and then Button9 leaves the indicator
            // orange. It stays orange until Button15 writes heading 109.5 and turns it light
            // green.
            f.CheckBox4.Checked = true;
            f.Button1.PerformClick();
            f.Button1.PerformClick();
            f.CheckBox4.Checked = false;
            f.Button9.PerformClick();
            Assert.Equal(Color(f), System.Drawing.Color.Orange);
            f.Button15.PerformClick();
            Assert.Contains("stairsfrontpos = 51.471250 -0.454570 109.5\r\n", f.gapa[f.curgap]);
            Assert.Equal(System.Drawing.Color.LightGreen, Color(f));
            Ui.Click(f, new PointLatLng(51.471250, -0.454570));
            // After the CheckBox13 MouseUp, Button1 is expected to report 'Select an item' for the
            // same click.
            Ui.MouseUp(f.CheckBox13);
            Assert.Equal(new[] { "Select an item" }, Ui.Answer(() => f.Button1.PerformClick()));
        }

        static System.Drawing.Color Color(Form1 f) => f.Label23.BackColor;

        [Fact]
        public void An_object_with_a_height_gets_its_height_applied()
        {
            Form1 f = Edit("Gate 101");
            Ui.Click(f, new PointLatLng(51.471560, -0.454500));
            Assert.True(f.Panel7.Visible && f.Label9.Visible);
            Assert.Equal("Apply Height", f.Button4.Text);
            Assert.Equal("4.5", f.TextBox8.Text);
            f.TextBox8.Text = "6";
            // Assigning Text does not raise KeyPress, so the key press is raised by hand before
            // Button4 is expected to be enabled.
            Ui.On(f.TextBox8, "OnKeyPress", new KeyPressEventArgs('6'));
            Assert.True(f.Button4.Enabled);
            f.Button4.PerformClick();
            // On the same vdgsobjectpos line, the value after the heading changes from 4.5 to 6
            // and the heading of 180 is kept.
            Assert.Contains("vdgsobjectpos = 51.471560 -0.454500 180 6\r\n", f.gapa[f.curgap]);
        }

        [Fact]
        public void Remove_asks_first_Delete_does_not_and_an_absent_item_is_reported()
        {
            Form1 f = Edit("Gate 101");
            Ui.Click(f, new PointLatLng(51.471250, -0.454570));
            // Button10 asks first: No keeps the line and Yes removes it.
            Assert.Equal(new[] { "Remove stairsfrontpos = ?" }, Ui.Answer(() => f.Button10.PerformClick(), DialogResult.No));
            Assert.Contains("stairsfrontpos", f.gapa[f.curgap]);
            Ui.Answer(() => f.Button10.PerformClick(), DialogResult.Yes);
            Assert.DoesNotContain("stairsfrontpos", f.gapa[f.curgap]);
            Ui.Click(f, new PointLatLng(51.471180, -0.454430));
            // The Delete key removes baggagefrontpos without any prompt.
            Assert.Empty(Ui.Answer(() => Ui.On(f, "OnKeyDown", new KeyEventArgs(Keys.Delete))));
            Assert.DoesNotContain("baggagefrontpos", f.gapa[f.curgap]);
            // The second ListBox11 entry is expected to be absent from this slot, so Button10
            // reports it instead of asking.
            f.ListBox11.SelectedIndex = 1;
            Assert.Equal(new[] { "Not found in this parking slot" }, Ui.Answer(() => f.Button10.PerformClick()));
        }

        [Fact]
        public void Delete_on_a_route_node_drops_that_node()
        {
            Form1 f = Edit("Gate 101");
            Ui.Click(f, new PointLatLng(51.471400, -0.454620));
            // Nodes are selected as key|index. The click at 51.471400 lies between the first and
            // second of the remaining nodes, so index 1 is the second of four, and Delete leaves
            // the other three in order.
            Assert.Equal("passengerwaypoints|1", f.seltxt);
            Ui.On(f, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Equal("51.471250,-0.454580 51.471550,-0.454650 51.471700,-0.454650", f.get_val(f.curgap, "passengerwaypoints"));
            Assert.EndsWith("*", f.Text);
        }

        [Fact]
        public void Bus_barrier_and_pushback_labels_are_written_to_the_slot()
        {
            Form1 f = Edit("Gate 101");
            Assert.False(f.CheckBox2.Checked);
            f.CheckBox2.Checked = true;
            // Each change is followed by its MouseUp or KeyPress event, and the edit icon is
            // clicked again before the slot text is read.
            Ui.MouseUp(f.CheckBox2);
            f.CheckBox12.Checked = true;
            Ui.MouseUp(f.CheckBox12);
            f.TextBox7.Text = "Tail left";
            Ui.On(f.TextBox7, "OnKeyPress", new KeyPressEventArgs('t'));
            Ui.On(f.PictureBox3, "OnClick", EventArgs.Empty);
            string s = f.gapa[f.curgap];
            // Checking CheckBox2 writes nopassengerbus =0, the opposite of the box, while
            // CheckBox12 writes barrier_deboarding =1.
            Assert.Contains("\r\nnopassengerbus =0\r\n", s);
            Assert.Contains("\r\nbarrier_deboarding =1\r\n", s);
            Assert.Contains("\r\npushbacklabelleft = Tail left\r\n", s);
            // Moving to Gate 102 and back must reload the same box states and label text from the
            // slot.
            f.find_gate("Gate 102");
            f.find_gate("Gate 101");
            Assert.True(f.CheckBox2.Checked && f.CheckBox12.Checked);
            Assert.Equal("Tail left", f.TextBox7.Text);
        }
    }
}
