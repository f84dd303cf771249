using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace gsx
{
    [DesignerGenerated]
    public partial class Form1 : Form
    {
        private void ToolStripMenuItem8_Click(object sender, EventArgs e)
        {
            get_menu_file(5);
        }

        private void ToolStripMenuItem9_Click(object sender, EventArgs e)
        {
            get_menu_file(6);
        }

        private void ToolStripMenuItem10_Click(object sender, EventArgs e)
        {
            get_menu_file(7);
        }

        private void CheckBox1_MouseUp(object sender, MouseEventArgs e)
        {
            wpts = "";
        }

        private void ToolStripMenuItem11_Click(object sender, EventArgs e)
        {
            get_menu_file(8);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This is true when sav is set, meaning there are unsaved changes. savedat runs
            // whatever the answer.
            if (-(sav ? 1 : 0) == -1)
            {
                var vbmsg = Interaction.MsgBox("Profile changes not saved.\r\n\r\n" + "Save changes before exit?", MsgBoxStyle.YesNo);
                if (vbmsg == MsgBoxResult.Yes) save_ini(curf);
            }
            savedat();
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Committing the edit fields for the selected gate happens before saving, and is
            // skipped when no gate is selected.
            if (!(curgap == -1)) check_ini();
            string strPath;
            SaveFileDialog dialog = SaveFileDialog1;
            dialog.Title = "Save File";
            dialog.Filter = "GSX ini| *.ini|GSX py Files|*.py;";
            if (Operators.CompareString(curf, "", false) != 0) dialog.FileName = curf;
            else
            {
                dialog.FileName = "*.ini";
            }
            dialog.InitialDirectory = Module2.curdir;
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                strPath = SaveFileDialog1.FileName;
                save_ini(strPath);
                set_sav(false);
            }
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            Panel9.Height = checked((int)(Height - Panel9.Top - 50L));
            Panel10.Height = Panel9.Height;
            Panel11.Height = Panel9.Height;
            Panel3.Height = checked((int)(Panel9.Height - Panel3.Top - 10L));
            ListBox13.Height = checked((int)(Panel3.Height - ListBox13.Top - 20L));
            // The map keeps a minimum width of 200 and Panel2 a minimum of 400. Sizes are computed
            // in long inside checked blocks, so an int overflow throws instead of wrapping.
            long x = checked((int)(Width - (long)GMapControl1.Left - 40L));
            if (x < 200L) x = 200L;
            GMapControl1.Width = checked((int)x);
            ListBox15.Height = checked((int)(Panel9.Height - ListBox15.Top - 8L));
            ListBox7.Height = checked((int)(Panel9.Height - ListBox7.Top - 8L));
            x = checked((int)(Width - (long)Panel2.Left - 40L));
            if (x < 400L) x = 400L;

            Panel2.Width = checked((int)x);
            PictureBox7.Width = checked((int)(Panel2.Width - PictureBox7.Left - 40L));
            PictureBox7.Invalidate();
            // A new bitmap is made at the current picture size before chk_chart redraws into it.
            bmp1 = new Bitmap(PictureBox7.Width, PictureBox7.Height);
            chk_chart();
            x = checked((int)(Width - PictureBox2.Width - 50L - Button15.Width - 30L));
            if (x < GMapControl1.Left) x = GMapControl1.Left;
            Button15.Left = checked((int)x);
            long y;
            // When the form is too short to show the map bottom, the buttons are pinned near the
            // form bottom instead. Otherwise they are set 1.5 button heights above the map bottom.
            if (Height < checked(GMapControl1.Top + GMapControl1.Height + 26L)) y = checked(Height - (Button15.Height * 2L));
            else
                y = checked((long)Math.Round(GMapControl1.Top + GMapControl1.Height - (double)Button15.Height * 1.5));
            Button15.Top = checked((int)y);
            PictureBox2.Left = checked((int)checked(Button15.Left + Button15.Width + 30L));
            x = checked((int)Math.Round((GMapControl1.Width - Panel6.Width) / 2.0));
            if (x < 5L) x = 5L;
            Panel6.Left = checked((int)(GMapControl1.Left + x));
            x = checked((int)Math.Round((GMapControl1.Width - Panel7.Width) / 2.0));
            if (x < 5L) x = 5L;
            Panel6.Top = checked((int)y);
            Panel7.Top = checked((int)y);
            Panel7.Left = checked((int)(GMapControl1.Left + x));
            PictureBox2.Top = checked((int)y);
        }

        public void check_slot()
        {
            if (Operators.CompareString(aprt, "", false) == 0)
                aprt = Module2.loadtext(Application.StartupPath + "\\system\\ap2");
            if (Operators.CompareString(prk, "", false) == 0)
                prk = Module2.loadtext(Application.StartupPath + "\\system\\p2");
            long start;
            string[] ss;
            string[] st;

            string rw = "";
            string[] lat = Strings.Split(Label21.Text,
                " ", -1, CompareMethod.Binary);
            if (Information.UBound(lat)<1)
            {
                Interaction.MsgBox("Click on gate/parking");
                
                return;
            }

            // The R, L and C checks run in this order, and a later match overwrites rw. A label
            // containing more than one of these letters keeps the last one found, and every such
            // letter is stripped.
            if(Strings.InStr(lat[1],"R") > 0)
            {
                rw = "R";
                lat[1] = Strings.Replace(lat[1], "R", "", 1, -1, CompareMethod.Binary);
            }
            if (Strings.InStr(lat[1], "L") > 0)
            {
                rw = "L";
                lat[1] = Strings.Replace(lat[1], "L", "", 1, -1, CompareMethod.Binary);
            }
            if (Strings.InStr(lat[1], "C") > 0)
            {
                rw = "C";
                lat[1] = Strings.Replace(lat[1], "C", "", 1, -1, CompareMethod.Binary);
            }
            string icao = ftrim(curf);
            // Substring(0, 4) throws when the file name is shorter than four characters. The first
            // four characters are used as the airport key into aprt.
            string ss0 = icao.Substring(0, 4);
            start = Strings.InStr(aprt, ss0);
            if (start > 0L)
            {
                // Twelve characters are read from the match, and the value after the first "|" is
                // taken as the numeric airport id. A match found anywhere in aprt is accepted, not
                // only one at a record start.
                icao = Strings.Mid(aprt, checked((int)start), 12);
                ss = Strings.Split(icao, "|");
                start = Conversions.ToLong(ss[1]);
                // Parking records are found by splitting on "|id|", so st[0] is the text before
                // the first record and the loop starts at 1. Split always returns at least one
                // element, so the UBound < 0 check never fires.
                st = Strings.Split(prk, "|" + Conversions.ToString(start) + "|");
                if (Information.UBound(st) < 0)
                {
                    Interaction.MsgBox("No data available");
                    return;
                }

                int id;
                int loopTo = Information.UBound(st);
                for (int i = 1; i <= loopTo; i = checked(i + 1))
                {
                    start = Strings.InStr(st[i], "\r");
                    // Each record is cut at the first CR, so only the first line after the
                    // separator is parsed.
                    if (start > 0L) st[i] = st[i].Substring(0, checked((int)(start - 1L)));
                    ss = Strings.Split(st[i], "|");
                    // A slot matches only when both the number (ss[2]) and the suffix (ss[3]) are
                    // equal. A number without a suffix therefore matches only records whose suffix
                    // field is empty.
                    if (Operators.CompareString(ss[2], lat[1], false) == 0 & Operators.CompareString(ss[3], rw, false) == 0)
                    {
                        PointLatLng ll;
                        PointLatLng offset;
                        ll = new PointLatLng(Conversions.ToDouble(ss[8]), Conversions.ToDouble(ss[7]));
                        // Project the point half of ss[4] back along the reverse of heading ss[5].
                        // For ss[4]=60 and heading 90 this moves 30 m on bearing 270. The result
                        // becomes the slot position stored for the current gate.
                        offset = OffsetLatLng(ll, -Module2.dec_(Conversions.ToString(Conversions.ToDouble(ss[4]) / 2.0)), (Module2.dec_(ss[5]) + 180.0) % 360.0);
                        id = checked((int)Math.Round(Module2.dec_(ss[4]) / 2.1));
                        rw = "";
                        rw = Module2.nocoms(Conversions.ToString(offset.Lat)) + " " + Module2.nocoms(Conversions.ToString(offset.Lng)) + " " + ss[5];
                        // slt[curgap] is written without checking curgap. With no gate selected
                        // (-1) this indexes out of range.
                        slt[curgap] = rw;
                        break;
                    }
                }
            }

            // rw is set to "R", "L", "C" or "" above, so a value shorter than three characters
            // means no slot string was built.
            if (Strings.Len(rw) < 3) Interaction.MsgBox("Could Not find slot.\r\n\r\nSee Manual for solution.");
            else
            {
                Interaction.MsgBox("Possible Area located.\r\n\r\nAdd parkingsystem ");
                update_map(false);
                get_score(curgap, 1);
            }

            Button12.Visible = false;
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            create_new_profile();
        }

        public void create_new_profile()
        {
            if (Operators.CompareString(aprt, "", false) == 0)
                aprt = Module2.loadtext(Application.StartupPath + "\\system\\ap2");
            if (Operators.CompareString(prk, "", false) == 0)
                prk = Module2.loadtext(Application.StartupPath + "\\system\\p2");
            if (Operators.CompareString(inip1, "", false) == 0)
                inip1 = Module2.loadtext(Application.StartupPath + "\\system\\inp1");
            long start;
            string tmpstr = Module2.tmpicao;
            string[] ss;
            string[] vvs;
            long n;
            string ss0 = tmpstr.Substring(0, 4);
            start = Strings.InStr(aprt, ss0);
            if (start > 0L)
            {
                tmpstr = Strings.Mid(aprt, checked((int)start), 12);
                ss = Strings.Split(tmpstr, "|");
                start = Conversions.ToLong(ss[1]);
                // When "|id|" is absent, a record that starts a line ("\nid|") is still accepted.
                // Only when neither form exists does the method stop with "No data available".
                n = Strings.InStr(prk, "|" + Conversions.ToString(start) + "|");

                if (n == 0L)
                {
                    vvs = Strings.Split(prk, "\n" + Conversions.ToString(start) + "|");
                    if (Information.UBound(vvs)<1) 
                    {
                        Interaction.MsgBox("No data available");
                        return;
                    }
                }

                // The split always uses "|id|". Records found only in the line-start form produce
                // no entries here and lead to "No data found" below.
                vvs = Strings.Split(prk, "|" + Conversions.ToString(start) + "|");
                ListBox1.Items.Clear();
                tmpstr = "[general]\r\n";
                tmpstr += "creator = GSX Mapper\r\n" + "\r\n";

                int loopTo = Information.UBound(vvs);
                string mpath;
                for (int i = 1; i <= loopTo; i = checked(i + 1))
                {
                    start = Strings.InStr(vvs[i], "\r\n");
                    if (start > 0L) vvs[i] = vvs[i].Substring(0, checked((int)(start - 1L)));
                    ss = Strings.Split(vvs[i], "|");
                    tmpstr += create_ini(vvs[i],0);
                }

                vvs = Strings.Split(tmpstr, "\r\n");
                // A profile is offered for saving only if the generated text contains "parking" or
                // "gate ". The checks are case-sensitive and run before the capitalised forms are
                // lowered below.
                if (-(tmpstr.Contains("parking") ? 1 : 0) == 0 & -(tmpstr.Contains("gate ") ? 1 : 0) == 0)
                    Interaction.MsgBox("No data found");
                else
                {
                    tmpstr = Strings.Replace(tmpstr, "Parking", "parking");
                    tmpstr = Strings.Replace(tmpstr, "Gate", "gate");
                    // Removes the space before a closing bracket, so section headers read like
                    // "[gate 5]".
                    tmpstr = Strings.Replace(tmpstr, " ]", "]");
                    mpath = ss0 + "-gsxmap.ini";
                    SaveFileDialog dialog = SaveFileDialog1;
                    dialog.Title = "Save Profilee";
                    dialog.Filter = "GSX ini| *.ini";
                    dialog.FileName = mpath;
                    dialog.InitialDirectory = Module2.pthgsx;
                    if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        mpath = SaveFileDialog1.FileName;
                        Module2.savetext(mpath, tmpstr);
                        get_folder(mpath);
                    }

                    // This warning is shown whether or not the save dialog was confirmed.
                    Interaction.MsgBox("Profile uses non navdata And may contain slots Not recognised by GSX!");
                }
            }
            else
            {
                Interaction.MsgBox("Could Not create profile");
            }
        }

        public void calc_score()
        {
            int i;
            int id = -1;
            if (Information.UBound(gapa) < 1) Interaction.MsgBox("No data");
            else
            {
                // Arrays are sized UBound+1 and filled from 1, so index 0 is never used. gapa
                // entries are treated as 1-based.
                long[] v = new long[checked(Information.UBound(gapa, 1) + 1)];
                int[] it = new int[checked(Information.UBound(gapa, 1) + 1)];
                long nn;
                string mpath;
                string[] finds = new string[checked(Information.UBound(gapa, 1) + 1)];
                int mx = 0;
                int mn;
                ListBox15.Items.Clear();
                mn = 100;
                Module2.hon();

                int asp = curgap;
                string nam;
                int loopTo1 = Information.UBound(gapa, 1);
                for (i = 1; i <= loopTo1; i = checked(i + 1))
                {
                    v[i] = get_score(i, 0);
                    it[i] = i;
                    if (v[i] > mx) mx = checked((int)v[i]);
                    if (v[i] < mn) mn = checked((int)v[i]);
                    // get_line reads the current gate, so curgap is pointed at each gate in turn
                    // and restored after the loop.
                    curgap = i;
                    finds[i] = get_line(1);
                    scr[i] = Conversions.ToString(v[i]);
                }
                curgap = asp;
                // The overall star rating is the highest score divided by 7, kept in 1..5. For
                // example, a maximum of 30 gives round(4.29) = 4 stars.
                id = checked((int)Math.Round(mx / 7.0));
                if (id < 1) id = 1;
                if (id > 5) id = 5;
                nam = new string('*', id);
                mpath = Application.StartupPath + "\\system\\imgs\\" + Conversions.ToString(id) + "s.png";
                PictureBox6.Image = Image.FromFile(mpath);
                string[] inters = Strings.Split(Module2.dat, "this_");
                // This value is overwritten on the next line before it is read.
                id = checked((int)Math.Round((double)Information.UBound(inters, 1) / 18));
                // The second rating is the count of "this_" markers per gate, scaled by 100/20 and
                // kept in 1..5. For example, 12 markers over 20 gates gives 0.6*5 = 3 stars.
                id = checked((int)Math.Round((double)Information.UBound(inters, 1) / (double)Information.UBound(gapa, 1) * 100.0 / 20.0));
                if (id < 1) id = 1;
                if (id > 5) id = 5;
                nam = new string('*', id);
                mpath = Application.StartupPath + "\\system\\imgs\\" + Conversions.ToString(id) + "s.png";
                PictureBox5.Image = Image.FromFile(mpath);
                // This is a bubble sort, descending by score. it[] is swapped together with v[],
                // so it[i] keeps the original gate index of the i-th best score. mx is reused as
                // the swap temporary.
                while (true)
                {
                    bool chg = false;
                    int loopTo2 = checked((int)(Information.UBound(gapa, 1) - 1L));
                    for (i = 1; i <= loopTo2; i = checked(i + 1))
                    {
                        if (v[i] < v[checked(i + 1)])
                        {
                            nn = v[i];
                            v[i] = v[checked(i + 1)];
                            v[checked(i + 1)] = nn;
                            mx = it[i];
                            it[i] = it[checked(i + 1)];
                            it[checked(i + 1)] = mx;
                            chg = true;
                        }
                    }

                    if (-(chg ? 1 : 0) == 0)
                    {
                        break;
                    }
                }

                int loopTo3 = Information.UBound(gapa, 1);
                for (i = 1; i <= loopTo3; i = checked(i + 1))
                {
                    // Names are upper-cased and then selected fragments are lowered back, giving
                    // "Gate 5" and "Parking 3" style text. find_gate matches on this format.
                    finds[it[i]] = Strings.UCase(finds[it[i]]);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "ATE", "ate", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "]", "", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "ARKING", "arking", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "]", "", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "ONE", "one", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "]", "", 1, -1, CompareMethod.Binary);

                    if (Strings.InStr(gapa[it[i]], "hasjetway = 1") > 0) finds[it[i]] += " Jetway";

                    if (-(CheckBox6.Checked ? 1 : 0) == 0)
                        ListBox15.Items.Add(finds[it[i]]);
                    else
                    {
                        // The score uses v[i], the sorted position, while the name uses it[i]. The
                        // two stay paired because they were swapped together.
                        ListBox15.Items.Add(finds[it[i]] + " (" + v[i] + ")");
                    }
                }
                Module2.hof();
            }
        }

        private void ListBox15_SelectedIndexChanged(object sender, EventArgs e)
        {
            int l = ListBox15.SelectedIndex;
            if (l < 0) return;
            string a1 = ListBox15.Items[l].ToString();
            find_gate(a1);
        }

        public bool find_gate(string s1)
        {
            bool result = false;
            int start = Strings.InStr(s1, "(");
            // Cuts the " (score)" suffix, including the space before it, added when scores are
            // shown.
            if (start > 0) s1 = s1.Substring(0, checked(start - 2));
            s1 = Strings.Replace(s1, " Jetway", "", 1, -1, CompareMethod.Binary);
            s1 = Strings.LCase(s1);
            ListBox c = null;
            ListBox1.SelectedIndex = -1;
            ListBox2.SelectedIndex = -1;
            ListBox7.SelectedIndex = -1;
            // The list is chosen by keyword. Later checks win, so a name containing both "gate"
            // and "parking" searches ListBox2.
            if (Strings.InStr(s1, "gate") > 0) c = ListBox1;
            if (Strings.InStr(s1, "parking") > 0) c = ListBox2;
            if (Strings.InStr(s1, "none") > 0) c = ListBox7;
            s1 = Strings.Trim(s1);
            if (c == null)
            {
            }
            else
            {
                int loopTo = checked(c.Items.Count - 1);
                for (int i = 0; i <= loopTo; i = checked(i + 1))
                {
                    // Comparison is case-insensitive and ignores surrounding whitespace on both
                    // sides.
                    if (Operators.CompareString(Strings.Trim(Strings.LCase(Conversions.ToString(c.Items[i]))), Strings.LCase(s1), false) == 0)
                    {
                        c.SelectedIndex = i;
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        private void ListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListBox1.SelectedIndex < 0) return;
            ListBox5.SelectedIndex = -1;
            ListBox2.SelectedIndex = -1;
            ListBox7.SelectedIndex = -1;
            list_select(1);
        }

        private void ListBox7_SelectedIndexChanged(object sender, EventArgs e)
        {
            int id = ListBox7.SelectedIndex;
            if (id < 0) return;
            list_select(7);
        }

        private void TextBox3_TextChanged(object sender, EventArgs e)
        {
        }

        public void clear_marker()
        {
            marker_.Text = "";
            TextBox4.Text = "";
            TextBox8.Text = "0";

            btn4(false);
        }

        public void clear_listsel()
        {
            ListBox11.SelectedIndex = -1;
            ListBox12.SelectedIndex = -1;
            ListBox10.SelectedIndex = -1;
            ListBox5.SelectedIndex = -1;
            ListBox6.SelectedIndex = -1;
            ListBox17.Items.Clear();
            clear_marker();
            TextBox4.Enabled = false;
            if (GMapControl1.Overlays.Contains(tmpoverlay)) GMapControl1.Overlays.Remove(tmpoverlay);
            GMapControl1.Cursor = Cursors.Arrow;
            Cursor = Cursors.Arrow;
            Module2.cros = false;
        }

        public void clear_lists()
        {
            // The clr flag blocks clearing entirely while it is set.
            if (-(clr ? 1 : 0) == -1) return;
            ListBox1.Items.Clear();
            ListBox2.Items.Clear();
            ListBox7.Items.Clear();
            ListBox8.Items.Clear();
            ListBox15.Items.Clear();
        }

        private void btnSlide_MouseDown(object sender, MouseEventArgs e)
        {
            _dragging = true;
            _dragOffset = e.X;
        }

        private void ListBox10_SelectedIndexChanged(object sender, EventArgs e)
        {
            list_edit(10);
            enable_lists(false);
        }

        private void ListBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            list_edit(5);
            enable_lists(false);
        }

        private void ListBox11_SelectedIndexChanged(object sender, EventArgs e)
        {
            list_edit(11);
            enable_lists(false);
        }

        private void ListBox12_SelectedIndexChanged(object sender, EventArgs e)
        {
            list_edit(12);
            enable_lists(false);
        }

        private void TextBox4_TextChanged(object sender, EventArgs e)
        {
        }

        private void Button10_Click(object sender, EventArgs e)
        {
            remove_line("", Conversions.ToString(-1));
        }

        public void remove_line(string s3, string aa)
        {
            int i;
            string[] x;
            string nstr = "";
            int gf = -1;
            // With no explicit text and an empty marker there is nothing to match, so nothing is
            // removed.
            if (Operators.CompareString(s3, "", false) == 0 & Operators.CompareString(Strings.Trim(marker_.Text), "", false) == 0) return;
            if (Operators.CompareString(s3, "", false) == 0) s3 = marker_.Text;
            x = Strings.Split(gapa[curgap], "\r\n");
            int loopTo = Information.UBound(x);
            for (i = 0; i <= loopTo; i = checked(i + 1))
            {
                // Every line containing s3 is dropped, not only the first. gf records the index of
                // the last match.
                if (Strings.InStr(x[i], s3, CompareMethod.Binary) == 0)
                    nstr = nstr + x[i] + "\r\n";
                else
                {
                    gf = i;
                }
            }

            if (gf < 0) Interaction.MsgBox("Not found in this parking slot");
            else
            {
                // The confirmation is skipped when seltxt contains "|". In that case removal
                // happens without asking.
                if (Strings.InStr(seltxt, "|", CompareMethod.Binary) == 0)
                {
                    i = (int)Interaction.MsgBox("Remove " + s3 + "?", MsgBoxStyle.YesNo);
                    // The value 6 is MsgBoxResult.Yes. Any other answer cancels before gapa is
                    // changed.
                    if (i != 6) return;
                }

                panels_off();
                clear_marker();
                gapa[curgap] = nstr;
                set_sav(true);
                enable_lists(true);
                chk_chart();
                string switchValue = aa;
                object switchValue0 = switchValue;
                object switchValue1 = Conversions.ToString(0);
                // This matches aa against "0", "1" and "2" to reset the caption of the button for
                // the route type that was removed. The value -1 from Button10 resets none.
                bool equalityResult = Operators.CompareString(Conversions.ToString(switchValue0), Conversions.ToString(switchValue1), false) == 0;

                if (equalityResult)
                {
                    Button14.Text = "Walkers";
                }
                else
                {
                    switchValue0 = switchValue;
                    switchValue1 = Conversions.ToString(1);
                    equalityResult = Operators.CompareString(Conversions.ToString(switchValue0), Conversions.ToString(switchValue1), false) == 0;

                    if (equalityResult)
                    {
                        Button8.Text = "Boarding";
                    }
                    else
                    {
                        switchValue0 = switchValue;
                        switchValue1 = Conversions.ToString(2);
                        equalityResult = Operators.CompareString(Conversions.ToString(switchValue0), Conversions.ToString(switchValue1), false) == 0;

                        if (equalityResult)
                        {
                            Button13.Text = "Deboarding";
                        }
                    }
                }

                update_map(false);
            }
        }

        private PointLatLng OffsetLatLng(PointLatLng start, double distanceMeters, double bearingDeg)
        {
            PointLatLng result;
            // Uses the WGS84 equatorial radius in metres on a spherical-earth model.
            // distanceMeters may be negative, which moves the point opposite to the bearing.
            double R = 6378137.0;

            double brng = bearingDeg * Math.PI / 180.0;
            double lat1 = start.Lat * Math.PI / 180.0;
            double lon1 = start.Lng * Math.PI / 180.0;
            double d = distanceMeters / R;
            // Latitude
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) +
                         Math.Cos(lat1) * Math.Sin(d) * Math.Cos(brng));

            // Longitude
            double lon2 = lon1 + Math.Atan2(
                          Math.Sin(brng) * Math.Sin(d) * Math.Cos(lat1),
                          Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));

            // Longitude is not wrapped, so results may fall outside ±180 near the antimeridian.
            result = new PointLatLng(
                lat2 * 180.0 / Math.PI,
                lon2 * 180.0 / Math.PI);
            return result;
        }

        private void Button12_Click_1(object sender, EventArgs e)
        {
            CheckBox14.Checked = false;
            check_slot();
        }

        private void PictureBox3_Click(object sender, EventArgs e)
        {
            if (curgap == -1) Interaction.MsgBox("Select a parking slot/gate.");
            else
            {
                check_ini();
                launch_edit();
            }
        }

        private void PictureBox4_Click(object sender, EventArgs e)
        {
            launch_edit();
        }

        public void routebtn(bool k)
        {
            Button8.Enabled = k;
            Button13.Enabled = k;
            Button14.Enabled = k;
        }

        private void Button14_Click(object sender, EventArgs e)
        {
            routebtn(false);
            remove_layers(true);
            Module2.draw_route = true;
            list_edit(20);
            get_path_width(0);
        }

        private void Button13_Click(object sender, EventArgs e)
        {
            // Deboarding routes need a deboarding gate position in the gate block first.
            if (-(gapa[curgap].Contains("passengerentergatepos_deb") ? 1 : 0) == 0) Interaction.MsgBox("Add deboarding gate");
            else
            {
                if (Module2.msg[4] == 0) show_msg(4, "Start left of plane's cockpit at wingtip's distance.\r\n\r\nZoom In For accuracy.");
                routebtn(false);
                remove_layers(true);
                Module2.draw_route = true;
                list_edit(19);
            }
        }

        public void apply_bus(int aa, bool kk)
        {
            if (aa == 0)
                CheckBox2.Checked = kk;
            if (aa == 1)
                CheckBox5.Checked = kk;
        }

        public void chk_bus(byte aa)
        {
            int i;
            string s3 = default, ns = default;
            switch (aa)
            {
                case 0:
                    {
                        // The checkbox state is inverted here: checked writes 0 and unchecked
                        // writes 1 to the "nopassengerbus" key.
                        if (-(CheckBox2.Checked ? 1 : 0) == 0) s3 = "1";
                        else
                        {
                            s3 = "0";
                        }

                        ns = "nopassengerbus =";
                        break;
                    }

                case 1:
                    {
                        if (-(CheckBox5.Checked ? 1 : 0) == 0) s3 = "1";
                        else
                        {
                            s3 = "0";
                        }

                        ns = "nopassengerbus_deboarding =";
                        break;
                    }
            }

            // The key is searched as a substring. "nopassengerbus =" does not occur inside
            // "nopassengerbus_deboarding =", so the two keys stay distinct.
            i = Strings.InStr(gapa[curgap], ns);
            if (i > 0)
                replace_line(ns, "#" + s3);
            else
            {
                // Makes sure the block ends with CRLF so the appended key starts on its own line.
                chk_crlf(0);
                gapa[curgap] = gapa[curgap] + ns + s3 + "\r\n";
            }

            set_sav(true);
        }

        private void Button15_Click(object sender, EventArgs e)
        {
            apply_();
        }

        public void chk_crlf(byte aa)
        {
            switch (aa)
            {
                case 0:
                    {
                        if (-(gapa[curgap].EndsWith("\r\n") ? 1 : 0) == 0) gapa[curgap] = gapa[curgap] + "\r\n";
                        break;
                    }

                case 1:
                    {
                        break;
                    }
            }
        }

        private void ListBox1_DoubleClick(object sender, EventArgs e)
        {
            launch_edit();
        }
    }
}
