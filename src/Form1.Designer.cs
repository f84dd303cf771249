using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace gsx
{
    public partial class Form1 : Form
    {
        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string s;
            OpenFileDialog1.Title = "Open File";
            OpenFileDialog1.Filter = "GSX ini| *.ini";
            OpenFileDialog1.FileName = "*.ini";
            OpenFileDialog1.InitialDirectory = Module2.curdir;
            OpenFileDialog1.CheckFileExists = true;
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                s = OpenFileDialog1.FileName;
                ListBox3.SelectedIndex = -1;
                if (parse(s)) return;
                get_planes(true);
                if (lv1.Items.Count == 0) mf[0] = "";
                updatemenus();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public void get_folder(string ss)
        {
            string sel = "";

            {
                if (ListBox3.SelectedIndex != -1)
                {
                    if (Operators.CompareString(ss, "", false) == 0)
                        sel = Conversions.ToString(ListBox3.Items[ListBox3.SelectedIndex]);
                    else
                        sel = ss;
                }

                clear_lists();
                ListBox3.Items.Clear();
                if (Operators.CompareString(FileSystem.Dir(Module2.pthgsx + @"\", FileAttribute.Directory), "", false) == 0)
                {
                    Interaction.MsgBox("Cannot find " + Module2.pthgsx, MsgBoxStyle.OkOnly);
                    return;
                }
                {
                    string pys = "";
                    int oc = 0;
                    string c, d, e;
                    string[] files = Directory.GetFiles(Module2.pthgsx);
                    foreach (string k in files)
                    {
                        c = Path.GetFileName(k);
                        c = c.Substring(0, 4).ToUpper() + Strings.Mid(c, 5);
                        d = Strings.Replace(k, ".ini", ".py", 1, -1, CompareMethod.Binary);
                        if (Operators.CompareString(FileSystem.Dir(d, FileAttribute.Normal), "", false) != 0)
                        {
                            e = "*";
                            pys = pys + ftrim(d) + "\n";
                        }
                        else
                        {
                            e = "";
                        }

                        if (Strings.InStr(Strings.LCase(k), ".ini", CompareMethod.Binary) > 0)
                        {
                            ListBox3.Items.Add(c + e);
                            if (Operators.CompareString(c, sel, false) == 0) ListBox3.SelectedIndex = oc;
                            oc = oc + 1;
                        }
                    }

                    pys = Strings.UCase(pys);
                    var loopTo = ListBox3.Items.Count - 1;
                    for (oc = 0; oc <= loopTo; oc++)
                    {
                        if (Strings.InStr(Conversions.ToString(ListBox3.Items[oc]), "*", CompareMethod.Binary) == 0)
                        {
                            if (Strings.InStr(pys, Conversions.ToString(ListBox3.Items[oc]).Substring(0, 4), CompareMethod.Binary) > 0)
                                ListBox3.Items[oc] = Conversions.ToString(ListBox3.Items[oc]) + "~";
                        }
                    }
                }
            }
        }

        public void sort_menu(string ff)
        {
            int c;
            int io = -1;
            c = 1;
            do
            {
                if (Operators.CompareString(mf[c], ff, false) == 0)
                {
                    io = c;
                    break;
                }

                c = c + 1;
            }
            while (c <= 7);
            if (io > -1)
            {
                int loopTo = io;
                for (c = loopTo; c >= 1; c += -1)
                    mf[c] = mf[c - 1];
                mf[0] = ff;
            }
            else
            {
                c = 7;
                do
                {
                    mf[c] = mf[c - 1];
                    c += -1;
                }
                while (c >= 1);
                mf[0] = ff;
            }
        }

        public bool new_profile()
        {
            set_orange(false);
            Module2.tabs = 0;
            Module2.draw_route = false;
            Module2.arrow = false;
            GMapControl1.Cursor = Cursors.Arrow;
            Module2.cros = false;
            this.Cursor = Cursors.Arrow;
            bool loadp = false;
            enable_height(false);
            CheckBox13.Enabled = true;
            curgap = -1;
            TextBox10.Text = "";
            Module2.dat = Strings.Replace(Module2.dat, "parkingsystem = 1", "parkingsystem = Marshaller", 1, -1, CompareMethod.Binary);
            Module2.dat = Strings.Replace(Module2.dat, "parkingsystem = 3 ", "parkingsystem = SafeDockTS24Screen", 1, -1, CompareMethod.Binary);
            Module2.dat = Strings.Replace(Module2.dat, "parkingsystem = 2 ", "parkingsystem = VgdsDeIceWall_green", 1, -1, CompareMethod.Binary);
            gapa = Strings.Split(Module2.dat, "\r\n[", -1, CompareMethod.Binary);
            Label21.Text = "Gate";
            oldsel = "";
            clear_lists();
            if (Operators.CompareString(Module2.dat, "", false) != 0 & Information.UBound(gapa) == 0)
            {
                loadp = true;
                no_data();
            }
            else
            {
                clear_marker();
                scr = new string[Information.UBound(gapa) + 1];
                slt = new string[Information.UBound(gapa) + 1];
                chk_chart();
                TextBox7.Text = "";
                TextBox12.Text = "";
                int inx, lnf;
                string gates;
                var loopTo1 = Information.UBound(gapa);
                for (inx = 0; inx <= loopTo1; inx++)
                {
                    lnf = Strings.InStr(gapa[inx], "\n", CompareMethod.Binary);
                    if (lnf == 0) continue;
                    gates = Strings.LCase(gapa[inx].Substring(0, lnf - 1));
                    gates = Strings.Replace(gates, "\r", "", 1, -1, CompareMethod.Binary);
                    if (Strings.InStr(gates, "gate ", CompareMethod.Binary) > 0)
                    {
                        gates = Strings.UCase(gates);
                        gates = Strings.Replace(gates, "ATE", "ate", 1, -1, CompareMethod.Binary);
                        gates = Strings.Replace(gates, "]", "", 1, -1, CompareMethod.Binary);
                        ListBox1.Items.Add(gates);
                    }
                    else if (Strings.InStr(gates, "parking ", CompareMethod.Binary) > 0)
                    {
                        gates = Strings.UCase(gates);
                        gates = Strings.Replace(gates, "ARKING", "arking", 1, -1, CompareMethod.Binary);
                        gates = Strings.Replace(gates, "]", "", 1, -1, CompareMethod.Binary);
                        ListBox2.Items.Add(gates);
                    }
                    else if (Strings.InStr(gates, "none", CompareMethod.Binary) > 0)
                    {
                        gates = Strings.UCase(gates);
                        gates = Strings.Replace(gates, "ONE", "one", 1, -1, CompareMethod.Binary);
                        gates = Strings.Replace(gates, "]", "", 1, -1, CompareMethod.Binary);
                        ListBox7.Items.Add(gates);
                    }
                    else if (Strings.InStr(gates, "deice", CompareMethod.Binary) > 0)
                    {
                        ListBox8.Items.Add(gates);
                    }
                    else
                    {
                        ListBox8.Items.Add(gates);
                    }
                }
            }

            return loadp;
        }

        public void no_data()
        {
            GMapControl1.Zoom = 1.0;
            remove_layers(false);
            GMapControl1.Position = new PointLatLng((double)0, (double)0);
            Interaction.MsgBox("Profile has no parking slots.", MsgBoxStyle.OkOnly);
            Module2.hof();
            clear_listsel();
        }

        public void cap(object s1)
        {
            Text = "GSX Profile Mapper " + Module2.curvers + " " + ftrim(Conversions.ToString(s1));
        }

        public object get_current_gate(string s)
        {
            object rt;
            rt = -1;
            s = Strings.Replace(s, "\r", "", 1, -1, CompareMethod.Binary);
            s = "[" + Strings.LCase(s);
            int aa;
            string bb;
            var loopTo = Information.UBound(gapa);
            for (aa = 0; aa <= loopTo; aa++)
            {
                bb = "[" + Strings.LCase(gapa[aa]);
                if (Strings.InStr(bb, s + " ", CompareMethod.Binary) > 0 | Strings.InStr(bb, s + "]", CompareMethod.Binary) != 0)
                {
                    rt = aa;
                    break;
                }
            }

            return rt;
        }

        public void get_set1(byte aa)
        {
        }

        public void chk_chart()
        {
            PictureBox7.Image = new System.Drawing.Bitmap(PictureBox7.Width, PictureBox7.Height);
            var g = Graphics.FromImage(bmp1);
            byte lc = default;
            if (RadioButton1.Checked)
                lc = 0;
            if (RadioButton2.Checked)
                lc = 1;
            if (RadioButton3.Checked)
                lc = 2;
            get_path_width(lc);
            g.Clear(Color.FromArgb(237, 233, 233));
            PictureBox7.Invalidate();
            if (curgap < 0)
                return;
            plot_chart(0);
            plot_chart(1);
            plot_chart(2);
        }

        public string CapitaliseFirst(string word)
        {
            if (string.IsNullOrEmpty(word))
                return word;
            return Conversions.ToString(char.ToUpper(word[0])) + word.Substring(1);
        }

        public string GetNewCoordinates(double lat, double lon, double bearing, double distance)
        {
            double d, latR, lonR, bearingR, distR, lat2R, lon2R, lat2, lon2;
            d = 6371.0; // Earth Radius in Km 

            latR = lat * (Math.PI / 180.0);
            lonR = lon * (Math.PI / 180.0);
            bearingR = bearing * (Math.PI / 180.0);

            distR = distance / d; // convert dist to angular distance in radians

            lat2R = Math.Asin(
                Math.Sin(latR) * Math.Cos(distR) +
                Math.Cos(latR) * Math.Sin(distR) * Math.Cos(bearingR)
            );

            lon2R = lonR + Math.Atan2(
                Math.Sin(bearingR) * Math.Sin(distR) * Math.Cos(latR),
                Math.Cos(distR) - Math.Sin(latR) * Math.Sin(lat2R)
            );

            lat2 = lat2R * (180.0 / Math.PI);
            lon2 = lon2R * (180.0 / Math.PI);

            return Module2.nocoms(Conversions.ToString(lat2)) + "," + Module2.nocoms(Conversions.ToString(lon2));
        }

        public string ftrim(string s1)
        {
            s1 = Strings.Replace(s1, "/", @"\", 1, -1, CompareMethod.Binary);
            var sa = Strings.Split(s1, @"\", -1, CompareMethod.Binary);
            return sa[Information.UBound(sa)];
        }

        private void ListBox8_MouseDown(object sender, MouseEventArgs e)
        {
            int a = ListBox8.SelectedIndex;
            if (a < 0)
                return;
            list_select(8);
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true)
            {
                if (e.KeyCode == Keys.Z)
                {
                    byte tp;
                    {
                        var withBlock = ListBox17;
                        if (withBlock.Items.Count > 0)
                            withBlock.Items.RemoveAt(withBlock.Items.Count - 1);
                    }

                    tp = 0;
                    if (Strings.InStr(marker_.Text, "walk", CompareMethod.Binary) > 0)
                        tp = 2;
                    if (Strings.InStr(marker_.Text, "_deb", CompareMethod.Binary) > 0)
                        tp = 1;
                    plot_tmp(tp);
                    e.SuppressKeyPress = true;
                }
            }

            if (e.KeyCode == Keys.Delete)
            {
                if (Strings.InStr(seltxt, "|", CompareMethod.Binary) > 0)
                    remove_node();
                else
                {
                    if (Operators.CompareString(marker_.Text, "", false) != 0)
                    {
                        seltxt = "|";
                        remove_line("", Conversions.ToString(-1));
                    }
                }
            }
        }

        private bool IsRunningAsAdmin()
        {
            var wi = WindowsIdentity.GetCurrent();
            var wp = new WindowsPrincipal(wi);
            return wp.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public void enable_arrows(bool k)
        {
            Button4.Enabled = k;
            Button6.Enabled = k;
            Button7.Enabled = k;
        }

        public void enable_lists(bool k)
        {
            Button16.Enabled = k;
            Button17.Enabled = k;
            Button18.Visible = !k;
        }

        public void get_menus()
        {
            string sa;
            sa = Module2.loadtext(Application.StartupPath + @"\system\mnu");
            sa = Strings.Replace(sa, "  ", " ", 1, -1, CompareMethod.Binary);
            int i;
            string[] r = Strings.Split(sa, "\r\n", -1, CompareMethod.Binary);
            menlist = Strings.Split(sa, "\r\n", -1, CompareMethod.Binary);
            ListBox5.Items.Clear();
            ListBox10.Items.Clear();
            ListBox11.Items.Clear();
            ListBox12.Items.Clear();
            ListBox6.Items.Clear();
            string[] ss;
            var loopTo = Information.UBound(r);
            for (i = 0; i <= loopTo; i++)
            {
                ss = Strings.Split(r[i], ",", -1, CompareMethod.Binary);
                if (Strings.Len(r[i]) > 3)
                    ListBox4.Items.Add(ss[1]);
                if (Strings.InStr(r[i], "push", CompareMethod.Binary) > 0 & Strings.InStr(r[i], "left", CompareMethod.Binary) > 0)
                    ListBox10.Items.Add(ss[0]);
                if (Strings.InStr(r[i], "push", CompareMethod.Binary) > 0 & Strings.InStr(r[i], "right", CompareMethod.Binary) > 0)
                    ListBox5.Items.Add(ss[0]);
                if (Strings.InStr(r[i], "stairs", CompareMethod.Binary) > 0)
                    ListBox11.Items.Add(ss[0]);
                if (Strings.InStr(r[i], "bagg", CompareMethod.Binary) > 0)
                    ListBox12.Items.Add(ss[0]);
            }

            ListBox4.Items.Add("passengerwaypoints =");
            ListBox4.Items.Add("passengerwaypoints_deboarding =");
            ListBox4.Items.Add("walkerwaypoints =");
            ListBox6.Items.Add("pushback tug");
            ListBox6.Items.Add("VDGS position");
        }

        public bool is_in(string s2)
        {
            return Strings.InStr(gapa[curgap], s2, CompareMethod.Binary) > 0;
        }

        private void SettingsToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            My.MyProject.Forms.Form2.ShowDialog();
            get_folder("");
        }

        private void SettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        public void set_hght(bool k)
        {
            if (k)
            {
                Button4.Text = "Apply Rotation";
                btn4(false);
                Label9.Visible = false;
            }
            else
            {
                Button4.Text = "Apply Height";
                Label9.Visible = true;
            }

            Button7.Visible = k;
            Button6.Visible = k;
            CheckBox3.Visible = k;
        }

        public void circle_selected(string lat, string lng)
        {
            try
            {
                if (Module2.tabs != 2)
                    return;
                remove_circle();
                overlayc = new GMapOverlay("circle");
                GMapControl1.Overlays.Add(overlayc);
                int a = (int)Math.Round(Module2.dec_(Conversions.ToString((22 - mapzoom) * 1.5)));
                var circle = CreateCirclePolygon(new PointLatLng(Module2.dec_(lat), Module2.dec_(lng)), a, Color.Yellow, 60);
                overlayc.Polygons.Add(circle);
                if (Operators.CompareString(marker_.Text, "", false) != 0 | Strings.InStr(seltxt, "|", CompareMethod.Binary) > 0)
                    PictureBox2.Visible = true;
                Button7.Enabled = true;
                Button6.Enabled = true;
                TextBox8.Enabled = true;
                GMapControl1.Refresh();
                if (Strings.InStr(marker_.Text, "objectpos", CompareMethod.Binary) == 0)
                {
                    if (Strings.InStr(seltxt, "|", CompareMethod.Binary) == 0)
                    {
                        Panel6.Visible = true;
                        Panel7.Visible = false;
                    }
                }
                else
                {
                    Panel6.Visible = false;
                    Panel7.Visible = true;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        private void BingSatelliteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mapid = 1;
            plot_map();
        }

        private void GoogleSatelliteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mapid = 2;
            plot_map();
        }

        private void ListBox4_MouseDown(object sender, MouseEventArgs e)
        {
            int a = ListBox4.SelectedIndex;
            if (a < 0)
                return;
            object o = RuntimeHelpers.GetObjectValue(ListBox4.Items[a]);
            if (a > -1)
                TextBox2.Text = Conversions.ToString(ListBox4.Items[a]);
            var st = Strings.Split(Conversions.ToString(o), "=", -1, CompareMethod.Binary);
            if (Information.UBound(st) > 0)
                o = st[0];
            TextBox2.Text = Strings.Trim(Conversions.ToString(o));
            search();
        }

        private void TextBox2_TextChanged(object sender, EventArgs e)
        {

        }

        private void Label10_Click(object sender, EventArgs e)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void ClearCacheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fp;
            fp = "C\\" + @"temp\cache\TileDBv5\en\";
            string[] files = Directory.GetFiles(fp);
            foreach (string file in files)
            {
                try
                {
                    FileSystem.Kill(file);
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }

        }

        public void remove_layers(bool aa)
        {
            if (GMapControl1.Overlays.Contains(overlayc))
            {
                GMapControl1.Overlays.Remove(overlayc);
                overlayc.Clear();
            }

            if (GMapControl1.Overlays.Contains(overlayP))
            {
                GMapControl1.Overlays.Remove(overlayP);
                overlayP.Clear();
            }

            if (GMapControl1.Overlays.Contains(overlayM))
            {
                GMapControl1.Overlays.Remove(overlayM);
                overlayM.Clear();
            }

            if (GMapControl1.Overlays.Contains(overlayG))
            {
                GMapControl1.Overlays.Remove(overlayG);
                overlayG.Clear();
            }

            if (GMapControl1.Overlays.Contains(overlayS))
            {
                GMapControl1.Overlays.Remove(overlayS);
                overlayS.Clear();
            }

            if (GMapControl1.Overlays.Contains(overlayB))
            {
                GMapControl1.Overlays.Remove(overlayB);
                overlayB.Clear();
            }

            if (GMapControl1.Overlays.Contains(pushad))
            {
                GMapControl1.Overlays.Remove(pushad);
                pushad.Clear();
            }

            if (GMapControl1.Overlays.Contains(pushpp))
            {
                GMapControl1.Overlays.Remove(pushpp);
                pushpp.Clear();
            }

            if (!aa)
            {
                if (GMapControl1.Overlays.Contains(overlay))
                {
                    GMapControl1.Overlays.Remove(overlay);
                    overlay.Clear();
                }


                if (GMapControl1.Overlays.Contains(overlayK))
                {
                    GMapControl1.Overlays.Remove(overlayK);
                    overlayK.Clear();
                }

                if (GMapControl1.Overlays.Contains(plroverlay))
                {
                    GMapControl1.Overlays.Remove(plroverlay);
                    plroverlay.Clear();
                }

                if (GMapControl1.Overlays.Contains(overlayrst))
                {
                    GMapControl1.Overlays.Remove(overlayrst);
                    overlayrst.Clear();
                }

                if (GMapControl1.Overlays.Contains(Wlkoverlay))
                {
                    GMapControl1.Overlays.Remove(Wlkoverlay);
                    Wlkoverlay.Clear();
                }

                if (GMapControl1.Overlays.Contains(Paxdeboard))
                {
                    GMapControl1.Overlays.Remove(Paxdeboard);
                    Paxdeboard.Clear();
                }

                if (GMapControl1.Overlays.Contains(Paxoverlay))
                {
                    GMapControl1.Overlays.Remove(Paxoverlay);
                    Paxoverlay.Clear();
                }

                if (GMapControl1.Overlays.Contains(tmpoverlay))
                {
                    GMapControl1.Overlays.Remove(tmpoverlay);
                    tmpoverlay.Clear();
                }
            }

            remove_arw();
            wpts = "";
        }

        private void SafeSetPosition(double lat, double lng)
        {
            if (CheckBox14.Checked == true)
                return;
            if (GMapControl1.InvokeRequired)
            {
                GMapControl1.Invoke(new Action(delegate ()
                {
                    GMapControl1.HoldInvalidation = true;
                    GMapControl1.Position = new PointLatLng(lat, lng);
                    GMapControl1.HoldInvalidation = false;
                    GMapControl1.Refresh();
                }));
            }
            else
            {
                GMapControl1.HoldInvalidation = true;
                GMapControl1.Position = new PointLatLng(lat, lng);
                GMapControl1.HoldInvalidation = false;
                GMapControl1.Refresh();
            }
        }

        private void GMapControl1_MouseMove(object sender, MouseEventArgs e)
        {
            double latC = GMapControl1.FromLocalToLatLng(e.X, e.Y).Lat;
            double lngC = GMapControl1.FromLocalToLatLng(e.X, e.Y).Lng;
            double lat40 = Math.Round(latC, 13);
            double lon40 = Math.Round(lngC, 13);
            Label4.Text = Convert.ToString(lat40) + " " + Convert.ToString(lon40);
        }

        public void srch_slot()
        {
            bool q = srch_list(1);
            if (!q)
            {
                q = srch_list(2);
                if (!q)
                    srch_list(3);
                if (!q)
                    srch_list(7);
            }
        }

        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            get_menu_file(0);
        }

        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            get_menu_file(1);
        }

        private void ToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            get_menu_file(2);
        }

        private void ToolStripMenuItem6_Click(object sender, EventArgs e)
        {
            get_menu_file(3);
        }

        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            get_menu_file(4);
        }
    }
}
