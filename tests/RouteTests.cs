/*
 * Drives route editing on the main window through Ui: each test opens the sample profile at a
 * gate, draws a route by clicking the map in draw mode, then applies, undoes, discards or deletes
 * it and checks the stored value, the overlays and the captions. The last test counts
 * route-coloured pixels on the chart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using Xunit;

namespace gsx.Tests
{
    public class RouteTests
    {
        /// <summary>
        /// Opens the sample profile at the slot and enters edit mode before any route button is
        /// pressed.
        /// </summary>
        static Form1 Edit(string slot)
        {
            Form1 f = Ui.Open(slot);
            f.launch_edit();
            return f;
        }

        /// <summary>
        /// Presses a route button, checks that draw mode is on, then clicks the map once per
        /// latitude at one fixed longitude.
        /// </summary>
        static void Draw(Form1 f, Button b, params double[] lat)
        {
            b.PerformClick();
            Assert.True(Module2.draw_route);
            foreach (double a in lat) Ui.Click(f, new PointLatLng(a, -0.4538));
        }

        [Fact]
        public void A_walkers_route_is_drawn_undone_and_applied()
        {
            Form1 f = Edit("Gate 102");
            Draw(f, f.Button14, 51.4712, 51.4713, 51.4714);
            Assert.Single(f.tmpoverlay.Routes);
            // Ctrl+Z drops the last of the three points, leaving two.
            Ui.On(f, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Z));
            Assert.Equal(2, f.ListBox17.Items.Count);
            f.Button15.PerformClick();
            Assert.Equal(2, f.to_points(f.get_val(f.curgap, "walkerwaypoints")).Count);
            // The value is stored as space-separated lat,lon pairs.
            Assert.Matches(@"^51\.471\d+,-0\.453\d+ 51\.471\d+,-0\.453\d+$", f.get_val(f.curgap, "walkerwaypoints"));
            // An applied, unsaved change puts an asterisk on the route button and on the window
            // title.
            Assert.Equal("Walkers *", f.Button14.Text);
            Assert.Single(f.Wlkoverlay.Routes);
            Assert.EndsWith("*", f.Text);
        }

        [Fact]
        public void A_boarding_route_replaces_the_stored_one()
        {
            Form1 f = Edit("Gate 101");
            Draw(f, f.Button8, 51.4712, 51.4716);
            f.Button15.PerformClick();
            Assert.Equal(2, f.to_points(f.get_val(f.curgap, "passengerwaypoints")).Count);
            // Exactly one passengerwaypoints entry remains after applying.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(f.gapa[f.curgap], "passengerwaypoints ="));
        }

        [Fact]
        public void A_deboarding_route_needs_its_gate_first()
        {
            Form1 f = Edit("Gate 103");
            // Without a deboarding gate, the deboarding button shows only this message.
            Assert.Equal(new[] { "Add deboarding gate" }, Ui.Answer(() => f.Button13.PerformClick()));
            f.Button2.PerformClick();
            Ui.Click(f, new PointLatLng(51.4715, -0.4531));
            f.Button15.PerformClick();
            Assert.StartsWith("51.4715", f.get_val(f.curgap, "passengerentergatepos_deb"));
            // With msg[4] at 0, the next press shows one hint box, which is answered No.
            Module2.msg[4] = 0;
            Assert.StartsWith("Start left of plane's cockpit", Assert.Single(Ui.Answer(() => f.Button13.PerformClick(), DialogResult.No)));
            Assert.Equal("passengerwaypoints_deboarding = ", f.marker_.Text);
            Assert.Empty(Ui.Answer(() => f.Button13.PerformClick()));
        }

        [Fact]
        public void The_trash_icons_drop_the_drawn_route_and_delete_the_selected_one()
        {
            Form1 f = Edit("Gate 101");
            Assert.Equal(new[] { "Select a route" }, Ui.Answer(() => Ui.On(f.PictureBox4, "OnClick", EventArgs.Empty)));
            Draw(f, f.Button14, 51.4712, 51.4713);
            // Hovering sets isTrashHover and turns the icon orange, and moving over Panel8
            // restores the colour.
            Ui.On(f.PictureBox12, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
            Assert.True(f.isTrashHover);
            Assert.Equal(Color.Orange, f.PictureBox12.BackColor);
            Ui.On(f.Panel8, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
            Assert.NotEqual(Color.Orange, f.PictureBox12.BackColor);
            // This trash icon ends draw mode and takes the drawing overlay off the map, but the
            // stored walker route stays.
            Ui.On(f.PictureBox12, "OnClick", EventArgs.Empty);
            Assert.False(Module2.draw_route);
            Assert.Empty(f.ListBox17.Items);
            Assert.DoesNotContain(f.tmpoverlay, f.GMapControl1.Overlays);
            Assert.Single(f.Wlkoverlay.Routes);
            Assert.NotEmpty(f.overlayP.Markers);
            // A click on the stored walker route selects it, and seltxt holds it as key|index.
            Ui.Click(f, new PointLatLng(51.471200, -0.454420));
            Assert.Equal("walkerwaypoints|0", f.seltxt);
            Assert.Empty(Ui.Answer(() => Ui.On(f.PictureBox4, "OnClick", EventArgs.Empty)));
            Assert.Equal("", f.get_val(f.curgap, "walkerwaypoints"));
            Assert.Equal("Walkers", f.Button14.Text);
        }

        [Fact]
        public void The_chart_draws_the_chosen_route_wide()
        {
            Form1 f = Ui.Open("Gate 101");
            Assert.Same(f.bmp1, f.PictureBox7.Image);
            int thin = Count(f.bmp1, Color.DodgerBlue);
            f.RadioButton2.Checked = true;
            Assert.True(Count(f.bmp1, Color.DodgerBlue) > 3 * thin);
            f.Width = 1200;
            // Widening the window rebuilds the bitmap at the picture box's new width.
            Assert.Equal(f.PictureBox7.Width, f.bmp1.Width);
            Assert.True(Count(f.bmp1, Color.DodgerBlue) > 3 * thin);
        }

        /// <summary>
        /// Only an exact ARGB match counts, so blended edge pixels are left out.
        /// </summary>
        static int Count(Bitmap b, Color c)
        {
            int n = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).ToArgb() == c.ToArgb()) n++;
            return n;
        }
    }
}
