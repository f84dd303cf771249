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
                        c = Strings.Left(c, 4).ToUpper() + Strings.Mid(c, 5);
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
                            if (Operators.CompareString(c, sel.TrimEnd('*', '~'), false) == 0) ListBox3.SelectedIndex = oc;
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
            c = 0;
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
            if (PictureBox7.Image != bmp1) PictureBox7.Image?.Dispose();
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
            g.Dispose();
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
                    if (ListBox17.Items.Count > 0)
                        ListBox17.Items.RemoveAt(ListBox17.Items.Count - 1);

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
                        remove_line("", "-1");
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
            object o = ListBox4.Items[a];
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
            fp = "C:\\" + @"temp\cache\TileDBv5\en\";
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
                    q = srch_list(3);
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

        internal MenuStrip MenuStrip1 = new MenuStrip();
        internal ToolStripMenuItem FileToolStripMenuItem = new ToolStripMenuItem("File"), OpenToolStripMenuItem = new ToolStripMenuItem("Open"),
            SaveToolStripMenuItem = new ToolStripMenuItem("Save"), NewFromICAOToolStripMenuItem = new ToolStripMenuItem("New from ICAO"),
            NewGateParkingToolStripMenuItem = new ToolStripMenuItem("New gate/parking"), SettingsToolStripMenuItem = new ToolStripMenuItem("Settings"),
            SettingsToolStripMenuItem2 = new ToolStripMenuItem("Settings"), ErrorLogToolStripMenuItem = new ToolStripMenuItem("Error log"),
            HomePageToolStripMenuItem = new ToolStripMenuItem("Home page"), MapsToolStripMenuItem = new ToolStripMenuItem("Maps"),
            BingSatelliteToolStripMenuItem = new ToolStripMenuItem("Bing satellite"), GoogleSatelliteToolStripMenuItem = new ToolStripMenuItem("Google satellite"),
            ClearCacheToolStripMenuItem = new ToolStripMenuItem("Clear cache"),
            ToolStripMenuItem3 = new ToolStripMenuItem(), ToolStripMenuItem4 = new ToolStripMenuItem(), ToolStripMenuItem5 = new ToolStripMenuItem(),
            ToolStripMenuItem6 = new ToolStripMenuItem(), ToolStripMenuItem7 = new ToolStripMenuItem(), ToolStripMenuItem8 = new ToolStripMenuItem(),
            ToolStripMenuItem9 = new ToolStripMenuItem(), ToolStripMenuItem10 = new ToolStripMenuItem(), ToolStripMenuItem11 = new ToolStripMenuItem();
        internal ListBox ListBox1 = new ListBox(), ListBox2 = new ListBox(), ListBox3 = new ListBox(), ListBox4 = new ListBox(), ListBox5 = new ListBox(),
            ListBox6 = new ListBox(), ListBox7 = new ListBox(), ListBox8 = new ListBox(), ListBox10 = new ListBox(), ListBox11 = new ListBox(),
            ListBox12 = new ListBox(), ListBox13 = new ListBox(), ListBox15 = new ListBox(), ListBox17 = new ListBox();
        internal Button Button1 = new Button(), Button2 = new Button(), Button3 = new Button(), Button4 = new Button(), Button5 = new Button(),
            Button6 = new Button(), Button7 = new Button(), Button8 = new Button(), Button9 = new Button(), Button10 = new Button(),
            Button11 = new Button(), Button12 = new Button(), Button13 = new Button(), Button14 = new Button(), Button15 = new Button(),
            Button16 = new Button(), Button17 = new Button(), Button18 = new Button(), Button23 = new Button(), Button24 = new Button(),
            Button26 = new Button(), Button27 = new Button();
        internal CheckBox CheckBox1 = new CheckBox(), CheckBox2 = new CheckBox(), CheckBox3 = new CheckBox(), CheckBox4 = new CheckBox(),
            CheckBox5 = new CheckBox(), CheckBox6 = new CheckBox(), CheckBox11 = new CheckBox(), CheckBox12 = new CheckBox(),
            CheckBox13 = new CheckBox(), CheckBox14 = new CheckBox(), CheckBox17 = new CheckBox(), CheckBox18 = new CheckBox();
        internal TextBox TextBox1 = new TextBox(), TextBox2 = new TextBox(), TextBox4 = new TextBox(), TextBox7 = new TextBox(), TextBox8 = new TextBox(),
            TextBox10 = new TextBox(), TextBox11 = new TextBox(), TextBox12 = new TextBox(), TextBox13 = new TextBox();
        internal Label Label4 = new Label(), Label9 = new Label(), Label21 = new Label(), Label23 = new Label(), marker_ = new Label();
        internal Panel Panel2 = new Panel(), Panel3 = new Panel(), Panel6 = new Panel(), Panel7 = new Panel(), Panel8 = new Panel(),
            Panel9 = new Panel(), Panel10 = new Panel(), Panel11 = new Panel();
        internal PictureBox PictureBox1 = new PictureBox(), PictureBox2 = new PictureBox(), PictureBox3 = new PictureBox(), PictureBox4 = new PictureBox(),
            PictureBox5 = new PictureBox(), PictureBox6 = new PictureBox(), PictureBox7 = new PictureBox(), PictureBox12 = new PictureBox();
        internal RadioButton RadioButton1 = new RadioButton(), RadioButton2 = new RadioButton(), RadioButton3 = new RadioButton();
        internal ListView lv1 = new ListView();
        internal GMapControl GMapControl1 = new GMapControl();
        internal TabControl TabControl1 = new TabControl();
        internal TabPage TabPage1 = new TabPage("Slots"), TabPage2 = new TabPage("Scores"), TabPage3 = new TabPage("Edit");
        internal OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
        internal SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
        internal ToolTip ToolTip1 = new ToolTip();

        private T put<T>(Control parent, T c, string text, int x, int y, int w, int h) where T : Control
        {
            c.Text = text;
            c.SetBounds(x, y, w, h);
            parent.Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "GSX Profile Mapper";
            Size = new Size(1280, 900);
            MinimumSize = new Size(1000, 600);
            KeyPreview = true;

            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { OpenToolStripMenuItem, SaveToolStripMenuItem, NewFromICAOToolStripMenuItem,
                NewGateParkingToolStripMenuItem, new ToolStripSeparator(), ToolStripMenuItem3, ToolStripMenuItem4, ToolStripMenuItem5, ToolStripMenuItem6,
                ToolStripMenuItem7, ToolStripMenuItem8, ToolStripMenuItem9, ToolStripMenuItem10, ToolStripMenuItem11 });
            SettingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { SettingsToolStripMenuItem2, ErrorLogToolStripMenuItem, HomePageToolStripMenuItem });
            MapsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { BingSatelliteToolStripMenuItem, GoogleSatelliteToolStripMenuItem, ClearCacheToolStripMenuItem });
            MenuStrip1.Items.AddRange(new ToolStripItem[] { FileToolStripMenuItem, SettingsToolStripMenuItem, MapsToolStripMenuItem });
            OpenToolStripMenuItem.Click += OpenToolStripMenuItem_Click;
            SaveToolStripMenuItem.Click += SaveToolStripMenuItem_Click;
            NewFromICAOToolStripMenuItem.Click += NewFromICAOToolStripMenuItem_Click;
            NewGateParkingToolStripMenuItem.Click += NewGateParkingToolStripMenuItem_Click;
            SettingsToolStripMenuItem2.Click += SettingsToolStripMenuItem2_Click;
            ErrorLogToolStripMenuItem.Click += ErrorLogToolStripMenuItem_Click;
            HomePageToolStripMenuItem.Click += HomePageToolStripMenuItem_Click;
            BingSatelliteToolStripMenuItem.Click += BingSatelliteToolStripMenuItem_Click;
            BingSatelliteToolStripMenuItem.Click += MapMenu_Click;
            GoogleSatelliteToolStripMenuItem.Click += GoogleSatelliteToolStripMenuItem_Click;
            GoogleSatelliteToolStripMenuItem.Click += MapMenu_Click;
            ClearCacheToolStripMenuItem.Click += ClearCacheToolStripMenuItem_Click;
            ToolStripMenuItem3.Click += ToolStripMenuItem3_Click;
            ToolStripMenuItem4.Click += ToolStripMenuItem4_Click;
            ToolStripMenuItem5.Click += ToolStripMenuItem5_Click;
            ToolStripMenuItem6.Click += ToolStripMenuItem6_Click;
            ToolStripMenuItem7.Click += ToolStripMenuItem7_Click;
            ToolStripMenuItem8.Click += ToolStripMenuItem8_Click;
            ToolStripMenuItem9.Click += ToolStripMenuItem9_Click;
            ToolStripMenuItem10.Click += ToolStripMenuItem10_Click;
            ToolStripMenuItem11.Click += ToolStripMenuItem11_Click;

            // Profiles column: the profile list, its refresh icon and the airport search.
            put(this, Panel9, "", 4, 28, 180, 822);
            put(Panel9, new Label(), "Profiles", 0, 4, 100, 16);
            put(Panel9, PictureBox1, "", 158, 0, 20, 20);
            put(Panel9, ListBox3, "", 0, 24, 180, 300);
            put(Panel9, TextBox13, "", 0, 334, 110, 20);
            put(Panel9, Button23, "Search", 114, 333, 66, 23);
            put(Panel9, Panel3, "", 0, 362, 180, 450);
            put(Panel3, ListBox13, "", 0, 0, 180, 430).Visible = false;
            put(Panel3, TextBox11, "", 0, 0, 180, 20).Visible = false;
            ListBox3.MouseDown += ListBox3_MouseDown;
            ListBox3.MouseUp += ListBox3_MouseUp;
            PictureBox1.MouseDown += PictureBox1_MouseDown;
            PictureBox1.MouseMove += PictureBox1_MouseMove;
            Button23.Click += Button23_Click;

            // Slot lists, scores and the edit tab.
            put(this, Panel10, "", 188, 28, 250, 822);
            put(Panel10, TabControl1, "", 0, 0, 250, 822).Dock = DockStyle.Fill;
            TabControl1.TabPages.AddRange(new TabPage[] { TabPage1, TabPage2, TabPage3 });
            TabControl1.SelectedIndexChanged += (object sender, EventArgs e) => Module2.tabs = TabControl1.SelectedIndex;
            put(TabPage1, TextBox10, "", 4, 4, 150, 20);
            put(TabPage1, Button5, "Find", 158, 3, 76, 23);
            put(TabPage1, ListBox1, "", 4, 30, 230, 180);
            put(TabPage1, ListBox2, "", 4, 214, 230, 150);
            put(TabPage1, ListBox8, "", 4, 368, 230, 60);
            put(TabPage1, ListBox7, "", 4, 432, 230, 300);
            Button5.Click += Button5_Click_1;
            ListBox1.SelectedIndexChanged += ListBox1_SelectedIndexChanged;
            ListBox1.DoubleClick += ListBox1_DoubleClick;
            ListBox2.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                if (ListBox2.SelectedIndex < 0) return;
                ListBox1.SelectedIndex = -1;
                ListBox7.SelectedIndex = -1;
                list_select(2);
            };
            ListBox7.SelectedIndexChanged += ListBox7_SelectedIndexChanged;
            ListBox8.MouseDown += ListBox8_MouseDown;
            put(TabPage2, CheckBox6, "Scores", 4, 4, 100, 20);
            put(TabPage2, PictureBox6, "", 4, 30, 80, 16);
            put(TabPage2, PictureBox5, "", 100, 30, 80, 16);
            put(TabPage2, ListBox15, "", 4, 52, 230, 600);
            CheckBox6.MouseUp += CheckBox6_MouseUp;
            ListBox15.SelectedIndexChanged += ListBox15_SelectedIndexChanged;
            put(TabPage3, marker_, "", 4, 4, 230, 16);
            put(TabPage3, TextBox4, "", 4, 22, 230, 20);
            put(TabPage3, ListBox10, "", 4, 48, 113, 30);
            put(TabPage3, ListBox5, "", 121, 48, 113, 30);
            put(TabPage3, ListBox11, "", 4, 82, 113, 44);
            put(TabPage3, ListBox12, "", 121, 82, 113, 44);
            put(TabPage3, ListBox6, "", 4, 130, 113, 44);
            put(TabPage3, Button2, "Deboarding gate", 121, 130, 113, 23);
            put(TabPage3, Button26, "New position", 121, 155, 113, 23);
            put(TabPage3, Button10, "Remove item", 4, 182, 113, 23);
            put(TabPage3, Button18, "Editing", 121, 182, 113, 23).Visible = false;
            Button18.Enabled = false;
            put(TabPage3, Button14, "Walkers", 4, 212, 74, 23);
            put(TabPage3, Button8, "Boarding", 82, 212, 74, 23);
            put(TabPage3, Button13, "Deboarding", 160, 212, 74, 23);
            put(TabPage3, ListBox17, "", 4, 240, 200, 90);
            put(TabPage3, Panel8, "", 206, 240, 30, 90);
            put(Panel8, PictureBox12, "", 4, 4, 22, 22);
            put(Panel8, PictureBox4, "", 4, 34, 22, 22);
            put(TabPage3, CheckBox1, "New route text", 4, 334, 230, 20);
            put(TabPage3, CheckBox2, "Passenger bus", 4, 356, 230, 20);
            put(TabPage3, CheckBox5, "Passenger bus (deboarding)", 4, 378, 230, 20);
            put(TabPage3, CheckBox11, "Barrier", 4, 400, 230, 20);
            put(TabPage3, CheckBox12, "Barrier (deboarding)", 4, 422, 230, 20);
            put(TabPage3, new Label(), "Pushback labels left / right", 4, 446, 230, 16);
            put(TabPage3, TextBox7, "", 4, 464, 113, 20);
            put(TabPage3, TextBox12, "", 121, 464, 113, 20);
            put(TabPage3, Button16, "", 4, 490, 10, 10).Visible = false;
            put(TabPage3, Button17, "", 20, 490, 10, 10).Visible = false;
            ListBox10.SelectedIndexChanged += ListBox10_SelectedIndexChanged;
            ListBox5.SelectedIndexChanged += ListBox5_SelectedIndexChanged;
            ListBox11.SelectedIndexChanged += ListBox11_SelectedIndexChanged;
            ListBox12.SelectedIndexChanged += ListBox12_SelectedIndexChanged;
            ListBox6.MouseUp += ListBox6_MouseUp;
            Button2.Click += Button2_Click_1;
            Button26.Click += Button26_Click;
            Button10.Click += Button10_Click;
            Button14.Click += Button14_Click;
            Button8.Click += Button8_Click;
            Button13.Click += Button13_Click;
            PictureBox12.Click += PictureBox12_Click;
            PictureBox12.MouseMove += PictureBox12_MouseMove;
            PictureBox4.Click += PictureBox4_Click_1;
            PictureBox4.MouseMove += PictureBox4_MouseMove;
            Panel8.MouseMove += Panel8_MouseMove;
            CheckBox1.MouseUp += CheckBox1_MouseUp;
            CheckBox2.MouseUp += (object sender, MouseEventArgs e) => chk_bus(0);
            CheckBox5.MouseUp += (object sender, MouseEventArgs e) => chk_bus(1);
            CheckBox11.MouseUp += CheckBox11_MouseUp;
            CheckBox12.MouseUp += CheckBox12_MouseUp;
            TextBox7.KeyPress += (object sender, KeyPressEventArgs e) => pshlab = true;
            TextBox12.KeyPress += (object sender, KeyPressEventArgs e) => pshlab = true;
            TextBox4.MouseDoubleClick += TextBox4_MouseDoubleClick;

            // The selected slot, map options, save and the key search.
            put(this, Panel11, "", 442, 28, 230, 822);
            put(Panel11, Label21, "Gate", 0, 4, 100, 18);
            put(Panel11, Label23, "", 104, 4, 100, 18);
            put(Panel11, PictureBox3, "", 208, 2, 20, 20);
            put(Panel11, Button11, "Code", 0, 28, 74, 23);
            put(Panel11, Button12, "Check slot", 78, 28, 74, 23).Visible = false;
            put(Panel11, Button24, "Save", 156, 28, 74, 23).Visible = false;
            put(Panel11, CheckBox13, "Items of all slots", 0, 56, 230, 20);
            put(Panel11, CheckBox18, "Routes of all slots", 0, 78, 230, 20);
            put(Panel11, CheckBox14, "Keep map still", 0, 100, 230, 20);
            put(Panel11, CheckBox17, "Taxiways", 0, 122, 230, 20);
            put(Panel11, TextBox2, "", 0, 150, 150, 20);
            put(Panel11, Button3, "Search", 154, 149, 76, 23);
            put(Panel11, ListBox4, "", 0, 176, 230, 120);
            put(Panel11, lv1, "", 0, 300, 230, 400);
            put(Panel11, Button27, "Copy results", 0, 704, 110, 23);
            PictureBox3.Click += PictureBox3_Click;
            Button11.Click += Button11_Click;
            Button12.Click += Button12_Click_1;
            Button24.Click += SaveToolStripMenuItem_Click;
            CheckBox13.MouseUp += CheckBox13_MouseUp;
            CheckBox18.MouseUp += CheckBox18_MouseUp;
            CheckBox17.MouseUp += CheckBox17_MouseUp;
            Button3.Click += Button3_Click;
            ListBox4.MouseDown += ListBox4_MouseDown;
            Button27.Click += Button27_Click;

            // The map, the turn panels and Apply over it, and the route chart below.
            put(this, Panel6, "", 860, 554, 200, 28).Visible = false;
            put(Panel6, Button9, "<", 2, 2, 30, 23);
            put(Panel6, TextBox1, "", 36, 3, 60, 20);
            put(Panel6, Button1, ">", 100, 2, 30, 23);
            put(Panel6, CheckBox4, "10°", 136, 4, 60, 20);
            put(this, Panel7, "", 840, 554, 330, 28).Visible = false;
            put(Panel7, Button7, "<", 2, 2, 30, 23);
            put(Panel7, Label9, "Height", 2, 6, 44, 16).Visible = false;
            put(Panel7, TextBox8, "0", 50, 3, 50, 20);
            put(Panel7, Button6, ">", 104, 2, 30, 23);
            put(Panel7, CheckBox3, "10°", 138, 4, 50, 20);
            put(Panel7, Button4, "Apply Rotation", 192, 2, 130, 23);
            put(this, Button15, "Apply", 1101, 554, 75, 23).Visible = false;
            put(this, PictureBox2, "", 1206, 554, 24, 24).Visible = false;
            put(this, GMapControl1, "", 680, 28, 560, 560);
            put(this, Label4, "", 680, 590, 400, 16);
            put(this, Panel2, "", 680, 610, 560, 200);
            put(Panel2, PictureBox7, "", 0, 0, 520, 160);
            put(Panel2, RadioButton1, "Walkers", 0, 166, 100, 20).Checked = true;
            put(Panel2, RadioButton2, "Boarding", 110, 166, 100, 20);
            put(Panel2, RadioButton3, "Deboarding", 220, 166, 100, 20);
            Button9.Click += Button9_Click;
            Button1.Click += Button1_Click;
            Button7.Click += Button7_Click;
            Button6.Click += Button6_Click;
            Button4.Click += Button15_Click;
            Button15.Click += Button15_Click;
            TextBox8.KeyPress += TextBox8_KeyPress;
            GMapControl1.MouseMove += GMapControl1_MouseMove;
            GMapControl1.MouseClick += GMapControl1_MouseClick;
            GMapControl1.OnMapZoomChanged += GMapControl1_OnMapZoomChanged;
            foreach (RadioButton rb in new[] { RadioButton1, RadioButton2, RadioButton3 })
                rb.CheckedChanged += (object sender, EventArgs e) => { if (((RadioButton)sender).Checked) chk_chart(); };
            foreach (PictureBox pb in new[] { PictureBox1, PictureBox2, PictureBox3, PictureBox4, PictureBox12 })
                pb.BorderStyle = BorderStyle.FixedSingle;
            ToolTip1.SetToolTip(PictureBox1, "Reload the profile folder");
            ToolTip1.SetToolTip(PictureBox3, "Edit the slot");
            ToolTip1.SetToolTip(PictureBox12, "Drop the route being drawn");
            ToolTip1.SetToolTip(PictureBox4, "Delete the selected route");

            Controls.Add(MenuStrip1);
            MainMenuStrip = MenuStrip1;
            Load += Form1_Load;
            Shown += Form1_Shown;
            FormClosing += Form1_FormClosing;
            Resize += Form1_Resize;
            KeyDown += Form1_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
