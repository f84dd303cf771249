/*
 * Edits a parking-slot profile held as INI-style text. Each section's text sits in gapa without
 * its opening "[", and curgap indexes the selected section, with -1 meaning none is selected.
 * Selecting a slot runs list_select, then parse_gate and update_map: the section's values go into
 * the controls, and the positioned items and passenger or walker routes of every slot are drawn as
 * GMap overlays. A map click does one of three things: it adds a route node, places the selected
 * item, or selects the nearest marker. apply_, set_key, replace_line, remove_line and remove_node
 * rewrite gapa[curgap] and mark the profile unsaved. save_ini writes the profile, and savedat
 * writes the settings that Form1_Load reads back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace gsx
{
    [DesignerGenerated]
    public partial class Form1 : Form
    {
        /// <summary>
        /// Passes 5, the index of mf[5], which updatemenus shows as this item's text; items 3 to 11
        /// map to indexes 0 to 8 in the same way.
        /// </summary>
        private void ToolStripMenuItem8_Click(object sender, EventArgs e)
        {
            get_menu_file(5);
        }

        /// <summary>
        /// Recent-file entry 6, the text updatemenus took from mf[6].
        /// </summary>
        private void ToolStripMenuItem9_Click(object sender, EventArgs e)
        {
            get_menu_file(6);
        }

        /// <summary>
        /// Recent-file entry 7, the text updatemenus took from mf[7].
        /// </summary>
        private void ToolStripMenuItem10_Click(object sender, EventArgs e)
        {
            get_menu_file(7);
        }

        /// <summary>
        /// Clears the collected route text, so apply_ in route mode returns early until plot_tmp
        /// rebuilds wpts from ListBox17.
        /// </summary>
        private void CheckBox1_MouseUp(object sender, MouseEventArgs e)
        {
            wpts = "";
        }

        /// <summary>
        /// Recent-file entry 8, the last of the nine mf slots.
        /// </summary>
        private void ToolStripMenuItem11_Click(object sender, EventArgs e)
        {
            get_menu_file(8);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // sav is the unsaved-changes flag set through set_sav. Yes writes to curf and No just
            // closes. savedat runs on both answers, so the settings file is always rewritten on
            // close.
            if (sav)
            {
                var vbmsg = Interaction.MsgBox("Profile changes not saved.\r\n\r\n" + "Save changes before exit?", MsgBoxStyle.YesNo);
                if (vbmsg == MsgBoxResult.Yes) save_ini(curf);
            }
            savedat();
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // check_ini flushes a pending push-back label or item edit into gapa before the file
            // is written; it is skipped when no slot is selected.
            if (curgap != -1) check_ini();
            SaveFileDialog1.Title = "Save File";
            SaveFileDialog1.Filter = "GSX ini| *.ini|GSX py Files|*.py;";
            // With no current file, the dialog opens on a wildcard name instead of a real path.
            if (Operators.CompareString(curf, "", false) != 0) SaveFileDialog1.FileName = curf;
            else
            {
                SaveFileDialog1.FileName = "*.ini";
            }
            SaveFileDialog1.InitialDirectory = Module2.curdir;
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // save_ini also makes the chosen path the new curf. A cancelled dialog leaves the
                // unsaved flag as it was.
                save_ini(SaveFileDialog1.FileName);
                set_sav(false);
            }
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Panels 9, 10 and 11 fill the form height less 50 px. The inner lists then size from
            // Panel9, keeping fixed bottom margins.
            Panel9.Height = checked((int)(Height - Panel9.Top - 50L));
            Panel10.Height = Panel9.Height;
            Panel11.Height = Panel9.Height;
            Panel3.Height = checked((int)(Panel9.Height - Panel3.Top - 10L));
            ListBox13.Height = checked((int)(Panel3.Height - ListBox13.Top - 20L));
            // The map keeps at least 200 px of width. For example, a form 900 wide with the map at
            // left 300 gives 900-300-40 = 560.
            long x = checked((int)(Width - (long)GMapControl1.Left - 40L));
            if (x < 200L) x = 200L;
            GMapControl1.Width = checked((int)x);
            ListBox15.Height = checked((int)(Panel9.Height - ListBox15.Top - 8L));
            ListBox7.Height = checked((int)(Panel9.Height - ListBox7.Top - 8L));
            // Panel2 is held to at least 400 px in the same way.
            x = checked((int)(Width - (long)Panel2.Left - 40L));
            if (x < 400L) x = 400L;

            Panel2.Width = checked((int)x);
            PictureBox7.Width = checked((int)(Panel2.Width - PictureBox7.Left - 40L));
            PictureBox7.Invalidate();
            // The chart bitmap is rebuilt at PictureBox7's new size and the old one is disposed;
            // chk_chart then redraws into it. plot_chart depends on bmp1 existing.
            bmp1?.Dispose();
            bmp1 = new Bitmap(PictureBox7.Width, PictureBox7.Height);
            chk_chart();
            // Button15 sits left of PictureBox2 with gaps of 50 and 30 px, but never left of the
            // map's own left edge.
            x = checked((int)(Width - PictureBox2.Width - 50L - Button15.Width - 30L));
            if (x < GMapControl1.Left) x = GMapControl1.Left;
            Button15.Left = checked((int)x);
            long y;
            // When the form is shorter than the map's bottom plus 26, the button row goes two
            // button heights above the form's bottom. Otherwise it sits 1.5 button heights above
            // the map's bottom: map top 40, height 500 and button 30 give 40+500-45 = 495.
            if (Height < checked(GMapControl1.Top + GMapControl1.Height + 26L)) y = checked(Height - (Button15.Height * 2L));
            else
                y = checked((long)Math.Round(GMapControl1.Top + GMapControl1.Height - (double)Button15.Height * 1.5));
            Button15.Top = checked((int)y);
            PictureBox2.Left = checked((int)checked(Button15.Left + Button15.Width + 30L));
            // Panel6 and Panel7 are centred over the map, each with at least a 5 px margin. They
            // share row y with Button15 and PictureBox2.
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

        /// <summary>
        /// Looks up a stand position for the selected gate in the lookup tables, stores it in
        /// slt[curgap] and shows it on the map.
        /// </summary>
        public void check_slot()
        {
            // The ap2 and p2 tables are read only when the fields are empty, then kept for later
            // calls such as create_new_profile.
            if (Operators.CompareString(aprt, "", false) == 0)
                aprt = Module2.loadtext(Application.StartupPath + "\\system\\ap2");
            if (Operators.CompareString(prk, "", false) == 0)
                prk = Module2.loadtext(Application.StartupPath + "\\system\\p2");
            long start;
            string[] ss;
            string[] st;

            string rw = "";
            // Label21 holds the name list_select put there, such as "Gate 12R". The second word is
            // the number, with an optional side letter.
            string[] lat = Strings.Split(Label21.Text,
                " ", -1, CompareMethod.Binary);
            if (Information.UBound(lat)<1)
            {
                Interaction.MsgBox("Click on gate/parking");
                
                return;
            }

            // A trailing R, L or C moves from the number into rw. If several letters appear, the
            // last test that matches wins, so C beats L and L beats R.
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
            // The first four characters of ftrim(curf) are searched in aprt; InStr is 1-based and
            // returns 0 when nothing is found.
            string icao = ftrim(curf);
            string ss0 = icao.Substring(0, 4);
            start = Strings.InStr(aprt, ss0);
            if (start > 0L)
            {
                // Takes 12 characters from the match and splits them on "|". The second field is
                // parsed as the numeric id that keys the records in prk.
                icao = Strings.Mid(aprt, checked((int)start), 12);
                ss = Strings.Split(icao, "|");
                start = Conversions.ToLong(ss[1]);
                // Splitting on "|id|" gives one piece per record that follows an occurrence; st[0]
                // is the text before the first one and is skipped.
                st = Strings.Split(prk, "|" + Conversions.ToString(start) + "|");
                if (Information.UBound(st) < 0)
                {
                    Interaction.MsgBox("No data available");
                    return;
                }

                for (int i = 1; i <= Information.UBound(st); i++)
                {
                    // Each record is cut at its first carriage return, so only its own line is
                    // compared.
                    start = Strings.InStr(st[i], "\r");
                    if (start > 0L) st[i] = st[i].Substring(0, checked((int)(start - 1L)));
                    ss = Strings.Split(st[i], "|");
                    // Field 2 must equal the number and field 3 the side letter, both compared
                    // case-sensitively. The first matching record is used.
                    if (Operators.CompareString(ss[2], lat[1], false) == 0 & Operators.CompareString(ss[3], rw, false) == 0)
                    {
                        // ss[8] is used as latitude and ss[7] as longitude.
                        PointLatLng ll = new PointLatLng(Conversions.ToDouble(ss[8]), Conversions.ToDouble(ss[7]));
                        // Moves back from the point by half of ss[4] metres against heading ss[5].
                        // Adding 180 mod 360 turns heading 90 into bearing 270.
                        PointLatLng offset = OffsetLatLng(ll, Conversions.ToDouble(ss[4]) / 2.0, (Module2.dec_(ss[5]) + 180.0) % 360.0);
                        // Stores "lat lon heading". update_map draws it as a 40 m square, and
                        // list_select falls back to it when the slot has no positioned items.
                        rw = Module2.nocoms(Conversions.ToString(offset.Lat)) + " " + Module2.nocoms(Conversions.ToString(offset.Lng)) + " " + ss[5];
                        slt[curgap] = rw;
                        break;
                    }
                }
            }

            // Without a match, rw still holds only the side letter or nothing, so a length below 3
            // means not found. A stored position is always longer.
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

        /// <summary>
        /// Builds a new profile from the p2 records of the airport named by Module2.tmpicao and
        /// offers to save it.
        /// </summary>
        public void create_new_profile()
        {
            if (Operators.CompareString(aprt, "", false) == 0)
                aprt = Module2.loadtext(Application.StartupPath + "\\system\\ap2");
            if (Operators.CompareString(prk, "", false) == 0)
                prk = Module2.loadtext(Application.StartupPath + "\\system\\p2");
            // inip1 is template text appended after every generated section header.
            if (Operators.CompareString(inip1, "", false) == 0)
                inip1 = Module2.loadtext(Application.StartupPath + "\\system\\inp1");
            long start;
            string tmpstr = Module2.tmpicao;
            string[] ss;
            string[] vvs;
            string ss0 = tmpstr.Substring(0, 4);
            start = Strings.InStr(aprt, ss0);
            if (start > 0L)
            {
                tmpstr = Strings.Mid(aprt, checked((int)start), 12);
                ss = Strings.Split(tmpstr, "|");
                start = Conversions.ToLong(ss[1]);
                // When no "|id|" occurs, a record starting a line with "id|" still lets it go on.
                // If neither form is found, it stops with a message.
                if (Strings.InStr(prk, "|" + Conversions.ToString(start) + "|") == 0)
                {
                    vvs = Strings.Split(prk, "\n" + Conversions.ToString(start) + "|");
                    if (Information.UBound(vvs)<1) 
                    {
                        Interaction.MsgBox("No data available");
                        return;
                    }
                }

                vvs = Strings.Split(prk, "|" + Conversions.ToString(start) + "|");
                ListBox1.Items.Clear();
                // The file starts with a [general] section naming the creator.
                tmpstr = "[general]\r\n";
                tmpstr += "creator = GSX Mapper\r\n" + "\r\n";

                string mpath;
                for (int i = 1; i <= Information.UBound(vvs); i++)
                {
                    // InStr is 1-based, so Substring(0, start-1) keeps exactly the characters
                    // before the carriage return.
                    start = Strings.InStr(vvs[i], "\r\n");
                    if (start > 0L) vvs[i] = vvs[i].Substring(0, checked((int)(start - 1L)));
                    tmpstr += create_ini(vvs[i],0);
                }

                vvs = Strings.Split(tmpstr, "\r\n");
                // A case-sensitive check that the assembled text holds "parking" or "gate "
                // somewhere; nothing is saved otherwise.
                if (!tmpstr.Contains("parking") & !tmpstr.Contains("gate "))
                    Interaction.MsgBox("No data found");
                else
                {
                    // Lower-cases the section names and removes the space that create_ini leaves
                    // before "]".
                    tmpstr = Strings.Replace(tmpstr, "Parking", "parking");
                    tmpstr = Strings.Replace(tmpstr, "Gate", "gate");
                    tmpstr = Strings.Replace(tmpstr, " ]", "]");
                    // The default name is the four-letter code plus "-gsxmap.ini", offered in the
                    // GSX folder.
                    mpath = ss0 + "-gsxmap.ini";
                    SaveFileDialog1.Title = "Save Profilee";
                    SaveFileDialog1.Filter = "GSX ini| *.ini";
                    SaveFileDialog1.FileName = mpath;
                    SaveFileDialog1.InitialDirectory = Module2.pthgsx;
                    if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        mpath = SaveFileDialog1.FileName;
                        Module2.savetext(mpath, tmpstr);
                        // Once the file is written, get_folder receives the new path.
                        get_folder(mpath);
                    }

                    // This warning shows whether or not the save dialog was confirmed.
                    Interaction.MsgBox("Profile uses non navdata And may contain slots Not recognised by GSX!");
                }
            }
            else
            {
                Interaction.MsgBox("Could Not create profile");
            }
        }

        /// <summary>
        /// Scores every section, sets two rating images and fills ListBox15 with the sections
        /// ordered by score, highest first.
        /// </summary>
        public void calc_score()
        {
            int i;
            int id = -1;
            if (Information.UBound(gapa) < 1) Interaction.MsgBox("No data");
            else
            {
                // Arrays are sized UBound+1 so that 1-based section indexes fit; index 0 stays
                // unused.
                long[] v = new long[checked(Information.UBound(gapa, 1) + 1)];
                int[] it = new int[checked(Information.UBound(gapa, 1) + 1)];
                long nn;
                string mpath;
                string[] finds = new string[checked(Information.UBound(gapa, 1) + 1)];
                int mx = 0;
                ListBox15.Items.Clear();
                Module2.hon();

                // get_line reads gapa[curgap], so curgap is moved across each section to read its
                // header line and then restored.
                int asp = curgap;
                for (i = 1; i <= Information.UBound(gapa, 1); i++)
                {
                    v[i] = get_score(i, 0);
                    it[i] = i;
                    if (v[i] > mx) mx = checked((int)v[i]);
                    curgap = i;
                    finds[i] = get_line(1);
                    scr[i] = Conversions.ToString(v[i]);
                }
                curgap = asp;
                // The top score divided by 7, rounded and clamped to 1..5, picks "Ns.png". A top
                // score of 23 gives 3.29, then 3, so "3s.png". Math.Round rounds halves to even,
                // so 2.5 gives 2.
                id = checked((int)Math.Round(mx / 7.0));
                if (id < 1) id = 1;
                if (id > 5) id = 5;
                mpath = Application.StartupPath + "\\system\\imgs\\" + Conversions.ToString(id) + "s.png";
                PictureBox6.Image?.Dispose();
                // The image is built from an in-memory copy of the file bytes, so the png is not
                // held open by the Image.
                PictureBox6.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(mpath)));
                string[] inters = Strings.Split(Module2.dat, "this_");
                // The second rating counts "this_" occurrences in Module2.dat per section, as a
                // percentage divided by 20. For example, 30 occurrences over 50 sections give 0.6
                // × 100 / 20 = 3.
                id = checked((int)Math.Round((double)Information.UBound(inters, 1) / (double)Information.UBound(gapa, 1) * 100.0 / 20.0));
                if (id < 1) id = 1;
                if (id > 5) id = 5;
                mpath = Application.StartupPath + "\\system\\imgs\\" + Conversions.ToString(id) + "s.png";
                PictureBox5.Image?.Dispose();
                PictureBox5.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(mpath)));
                // A bubble sort in descending order. it[] is swapped along with v[] so that it[i]
                // stays the section index of rank i. Equal scores are never swapped, so they keep
                // section order.
                while (true)
                {
                    bool chg = false;
                    for (i = 1; i <= Information.UBound(gapa, 1) - 1; i++)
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

                    if (!chg)
                    {
                        break;
                    }
                }

                for (i = 1; i <= Information.UBound(gapa, 1); i++)
                {
                    // Formats the header as slot_name does: "gate 12]" becomes "Gate 12".
                    finds[it[i]] = Strings.UCase(finds[it[i]]);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "ATE", "ate", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "]", "", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "ARKING", "arking", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "]", "", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "ONE", "one", 1, -1, CompareMethod.Binary);
                    finds[it[i]] = Strings.Replace(finds[it[i]], "]", "", 1, -1, CompareMethod.Binary);

                    // The " Jetway" suffix and the score in parentheses are what find_gate strips
                    // off again when an entry is picked.
                    if (Strings.InStr(gapa[it[i]], "hasjetway = 1") > 0) finds[it[i]] += " Jetway";

                    if (!CheckBox6.Checked)
                        ListBox15.Items.Add(finds[it[i]]);
                    else
                    {
                        // v is now sorted, so v[i] is the score that belongs to section it[i].
                        ListBox15.Items.Add(finds[it[i]] + " (" + v[i] + ")");
                    }
                }
                Module2.hof();
            }
        }

        private void ListBox15_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index, such as after the list is cleared, is ignored.
            int l = ListBox15.SelectedIndex;
            if (l < 0) return;
            string a1 = ListBox15.Items[l].ToString();
            find_gate(a1);
        }

        public bool find_gate(string s1)
        {
            bool result = false;
            int start = Strings.InStr(s1, "(");
            // Cuts from two characters before "(" to drop " (score)". "Gate 12 Jetway (7)" becomes
            // "Gate 12 Jetway", then "gate 12" after the next two steps.
            if (start > 0) s1 = s1.Substring(0, checked(start - 2));
            s1 = Strings.Replace(s1, " Jetway", "", 1, -1, CompareMethod.Binary);
            s1 = Strings.LCase(s1);
            ListBox c = null;
            ListBox1.SelectedIndex = -1;
            ListBox2.SelectedIndex = -1;
            ListBox7.SelectedIndex = -1;
            // The keyword picks the list, and later tests override earlier ones: "none" beats
            // "parking", which beats "gate".
            if (Strings.InStr(s1, "gate") > 0) c = ListBox1;
            if (Strings.InStr(s1, "parking") > 0) c = ListBox2;
            if (Strings.InStr(s1, "none") > 0) c = ListBox7;
            s1 = Strings.Trim(s1);
            if (c != null)
            {
                for (int i = 0; i < c.Items.Count; i++)
                {
                    // A trimmed, case-insensitive exact match. Selecting the first hit raises that
                    // list's SelectedIndexChanged, which loads the slot.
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
            // The other lists are deselected first, so only one slot list shows a selection before
            // list_select(1) loads it.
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
            // Unlike ListBox1, the other lists' selections are left as they are.
            list_select(7);
        }

        private void TextBox3_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empties the item editor: the key label, the position box and the height box, which
        /// resets to "0".
        /// </summary>
        public void clear_marker()
        {
            marker_.Text = "";
            TextBox4.Text = "";
            TextBox8.Text = "0";

            btn4(false);
        }

        /// <summary>
        /// Leaves item editing. The editing lists are deselected, the temporary route layer is
        /// removed and the cross cursor is turned off.
        /// </summary>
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
            // With cros false, map clicks no longer place the selected item.
            Module2.cros = false;
        }

        public void clear_lists()
        {
            // While clr is set, the slot lists keep their items.
            if (clr) return;
            ListBox1.Items.Clear();
            ListBox2.Items.Clear();
            ListBox7.Items.Clear();
            ListBox8.Items.Clear();
            ListBox15.Items.Clear();
        }

        private void btnSlide_MouseDown(object sender, MouseEventArgs e)
        {
            _dragging = true;
            // The press X is recorded as the drag offset for later mouse moves.
            _dragOffset = e.X;
        }

        private void ListBox10_SelectedIndexChanged(object sender, EventArgs e)
        {
            // list_edit maps list 10 to a key through menlist. The other item lists use the same
            // pattern with their own numbers.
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
            remove_line("", "-1");
        }

        /// <summary>
        /// Removes every line of the current section that contains s3, case-sensitively, then
        /// refreshes the editor and map. aa names which route button loses its "*".
        /// </summary>
        public void remove_line(string s3, string aa)
        {
            int i;
            string[] x;
            string nstr = "";
            int gf = -1;
            // With no explicit text and no selected item there is nothing to remove.
            if (Operators.CompareString(s3, "", false) == 0 & Operators.CompareString(Strings.Trim(marker_.Text), "", false) == 0) return;
            // The default is the selected item's label, such as "key = ".
            if (Operators.CompareString(s3, "", false) == 0) s3 = marker_.Text;
            x = Strings.Split(gapa[curgap], "\r\n");
            for (i = 0; i <= Information.UBound(x); i++)
            {
                // Lines without the text are kept and each gets "\r\n" appended; gf records the
                // index of the last line removed.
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
                // No confirmation is asked when seltxt is a route-node key "key|n", the form the
                // map click sets.
                if (Strings.InStr(seltxt, "|", CompareMethod.Binary) == 0)
                {
                    // Any answer but Yes cancels before gapa is changed.
                    if (Interaction.MsgBox("Remove " + s3 + "?", MsgBoxStyle.YesNo) != MsgBoxResult.Yes) return;
                }

                panels_off();
                clear_marker();
                gapa[curgap] = nstr;
                set_sav(true);
                enable_lists(true);
                chk_chart();
                // "0" resets the walkers button, "1" boarding and "2" deboarding; del_waypoints
                // supplies these codes.
                switch (aa)
                {
                    case "0":
                        Button14.Text = "Walkers";
                        break;
                    case "1":
                        Button8.Text = "Boarding";
                        break;
                    case "2":
                        Button13.Text = "Deboarding";
                        break;
                }

                update_map(false);
            }
        }

        /// <summary>
        /// Destination point on a sphere of radius 6378137 m from a start, distance and bearing.
        /// From 0,0, 111320 m at bearing 0 gives d ≈ 0.017453 rad and a latitude of about 1.0°.
        /// </summary>
        private PointLatLng OffsetLatLng(PointLatLng start, double distanceMeters, double bearingDeg)
        {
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

            // Converts back to degrees; longitude is not wrapped into ±180.
            return new PointLatLng(
                lat2 * 180.0 / Math.PI,
                lon2 * 180.0 / Math.PI);
        }

        private void Button12_Click_1(object sender, EventArgs e)
        {
            // CheckBox14 is unticked before the lookup runs.
            CheckBox14.Checked = false;
            check_slot();
        }

        private void PictureBox3_Click(object sender, EventArgs e)
        {
            // A slot must be selected; check_ini flushes pending edits before the edit tab opens.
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

        /// <summary>
        /// Enables or disables the three route buttons together, for example while one route is
        /// being drawn.
        /// </summary>
        public void routebtn(bool k)
        {
            Button8.Enabled = k;
            Button13.Enabled = k;
            Button14.Enabled = k;
        }

        private void Button14_Click(object sender, EventArgs e)
        {
            // Starts drawing the walker route. list_edit(20) selects rtkey[2], and
            // get_path_width(0) ticks RadioButton1 so the chart widens that route.
            routebtn(false);
            remove_layers(true);
            Module2.draw_route = true;
            list_edit(20);
            get_path_width(0);
        }

        private void Button13_Click(object sender, EventArgs e)
        {
            // A deboarding route needs the deboarding gate position line first.
            if (!gapa[curgap].Contains("passengerentergatepos_deb")) Interaction.MsgBox("Add deboarding gate");
            else
            {
                // The hint shows until the user answers No in show_msg, which sets msg[4] to 1.
                if (Module2.msg[4] == 0) show_msg(4, "Start left of plane's cockpit at wingtip's distance.\r\n\r\nZoom In For accuracy.");
                routebtn(false);
                remove_layers(true);
                Module2.draw_route = true;
                list_edit(19);
            }
        }

        /// <summary>
        /// A checked box means the stored value is "0", as parse_gate reads it.
        /// </summary>
        public void apply_bus(int aa, bool kk)
        {
            if (aa == 0)
                CheckBox2.Checked = kk;
            if (aa == 1)
                CheckBox5.Checked = kk;
        }

        /// <summary>
        /// The inverse of apply_bus: a ticked box writes "0" and an unticked one "1". Unticking
        /// CheckBox2 stores "nopassengerbus =1", with no space, because set_key joins the key and
        /// value directly.
        /// </summary>
        public void chk_bus(byte aa)
        {
            string s3 = default, ns = default;
            switch (aa)
            {
                case 0:
                    {
                        if (!CheckBox2.Checked) s3 = "1";
                        else
                        {
                            s3 = "0";
                        }

                        ns = "nopassengerbus =";
                        break;
                    }

                case 1:
                    {
                        if (!CheckBox5.Checked) s3 = "1";
                        else
                        {
                            s3 = "0";
                        }

                        ns = "nopassengerbus_deboarding =";
                        break;
                    }
            }

            set_key(ns, s3);
        }

        private void Button15_Click(object sender, EventArgs e)
        {
            apply_();
        }

        /// <summary>
        /// Makes sure the section ends with a line break so that set_key's appended line starts on
        /// its own line.
        /// </summary>
        public void chk_crlf(byte aa)
        {
            switch (aa)
            {
                case 0:
                    {
                        if (!gapa[curgap].EndsWith("\r\n")) gapa[curgap] = gapa[curgap] + "\r\n";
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

        /// <summary>
        /// gapa[0] is the text before the first "[". scr holds scores as text and slt the found
        /// stand positions. mf holds the nine recent files, and menlist holds "label,key=" entries
        /// used by list_edit.
        /// </summary>
        public string[] gapa = { "" }, scr = new string[1], slt = new string[1], mf = { "", "", "", "", "", "", "", "", "" }, menlist = new string[0];
        /// <summary>
        /// -1 means no slot selected; most editing paths check for it.
        /// </summary>
        public int curgap = -1;
        /// <summary>
        /// seltxt is the selected item key, or "key|n" for a route node. wpts is the route being
        /// drawn, as "lat,lon lat,lon".
        /// </summary>
        public string curf = "", aprt = "", prk = "", inip1 = "", seltxt = "", srchtxt = "", oldsel = "", wpts = "";
        public bool sav, nosav, clr, nwaprt, pshlab, isTrashHover, _dragging;
        public int sel3 = -1, mapzoom, mapid = 1, _dragOffset;
        public double arwang;
        public Bitmap bmp1;
        /// <summary>
        /// Named map layers. update_map rebuilds and re-adds the slot, marker, route and item
        /// layers on each call; the arrow, temporary and taxiway layers are handled separately.
        /// </summary>
        public GMapOverlay overlay = new GMapOverlay("overlay"), overlayB = new GMapOverlay("B"), overlayG = new GMapOverlay("G"),
            overlayK = new GMapOverlay("taxiways"), overlayM = new GMapOverlay("M"), overlayP = new GMapOverlay("P"), overlayS = new GMapOverlay("slots"),
            overlayarw = new GMapOverlay("arrow"), overlayc = new GMapOverlay("circle"), overlayrst = new GMapOverlay("rst"),
            plroverlay = new GMapOverlay("plr"), pushad = new GMapOverlay("pushad"), pushpp = new GMapOverlay("pushpp"), tmpoverlay = new GMapOverlay("tmp"),
            Wlkoverlay = new GMapOverlay("walkers"), Paxdeboard = new GMapOverlay("deboarding"), Paxoverlay = new GMapOverlay("boarding");
        // The three routes in the order plot_tmp numbers them: 0 boarding, 1 deboarding, 2 walkers.
        readonly string[] rtkey = { "passengerwaypoints", "passengerwaypoints_deboarding", "walkerwaypoints" };
        /// <summary>
        /// Route colours indexed like rtkey: boarding, deboarding, walkers.
        /// </summary>
        readonly Color[] rtcol = { Color.DodgerBlue, Color.OrangeRed, Color.LimeGreen };

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Settings file: pthgsx, curdir, mapid, mf[0..8], then msg[] joined by commas.
            string[] st = Strings.Split(Module2.loadtext(Module2.pthdat), "\r\n");
            // Fewer than 13 lines leaves every setting at its default.
            if (Information.UBound(st) >= 12)
            {
                Module2.pthgsx = st[0];
                Module2.curdir = st[1];
                mapid = checked((int)Conversion.Val(st[2]));
                for (int i = 0; i <= 8; i++) mf[i] = st[i + 3];
                string[] ms = Strings.Split(st[12], ",");
                // At most 12 msg flags are read; Val gives 0 for text that is not a number.
                for (int i = 0; i <= Math.Min(Information.UBound(ms), 11); i++) Module2.msg[i] = checked((int)Conversion.Val(ms[i]));
            }
            // Menus and folder are loaded before updatemenus labels them. The resize call at the
            // end lays out the controls for the initial size.
            get_menus();
            get_folder("");
            updatemenus();
            plot_map();
            Form1_Resize(this, EventArgs.Empty);
        }

        public void savedat()
        {
            // Written in the order Form1_Load reads. mf must keep nine entries so the msg line
            // lands at index 12.
            Module2.savetext(Module2.pthdat, Module2.pthgsx + "\r\n" + Module2.curdir + "\r\n" + Conversions.ToString(mapid) + "\r\n"
                + Strings.Join(mf, "\r\n") + "\r\n" + string.Join(",", Module2.msg) + "\r\n");
        }

        public void show_msg(int n, string text)
        {
            // Answering No sets msg[n] to 1, and callers only show the hint while it is 0.
            if (Interaction.MsgBox(text + "\r\n\r\nShow this again?", MsgBoxStyle.YesNo) == MsgBoxResult.No) Module2.msg[n] = 1;
        }

        public void updatemenus()
        {
            ToolStripMenuItem[] mi = { ToolStripMenuItem3, ToolStripMenuItem4, ToolStripMenuItem5, ToolStripMenuItem6, ToolStripMenuItem7,
                ToolStripMenuItem8, ToolStripMenuItem9, ToolStripMenuItem10, ToolStripMenuItem11 };
            for (int i = 0; i <= 8; i++)
            {
                // Empty entries are hidden.
                mi[i].Text = ftrim(mf[i]);
                mi[i].Visible = Operators.CompareString(Strings.Trim(mf[i]), "", false) != 0;
            }
        }

        public void plot_map()
        {
            // mapid 2 selects the Google satellite provider and any other value the Bing one.
            if (mapid == 2) GMapControl1.MapProvider = GMap.NET.MapProviders.GoogleSatelliteMapProvider.Instance;
            else GMapControl1.MapProvider = GMap.NET.MapProviders.BingSatelliteMapProvider.Instance;
            BingSatelliteToolStripMenuItem.Checked = mapid != 2;
            GoogleSatelliteToolStripMenuItem.Checked = mapid == 2;
        }

        public bool parse(string s)
        {
            // Loads the file into Module2.dat and makes it current. curdir becomes its folder, so
            // the next save dialog opens there.
            Module2.dat = Module2.loadtext(s);
            curf = s;
            sort_menu(s);
            cap(s);
            set_sav(false);
            Module2.curdir = Path.GetDirectoryName(s);
            // With nwaprt set, the following update_map centres and zooms on all items once.
            nwaprt = true;
            bool r = new_profile();
            update_map(false);
            return r;
        }

        public void get_list3()
        {
            if (ListBox3.SelectedIndex < 0) return;
            // Strips the "*" and "~" markers from the listed name before building the path. When
            // parse returns true, the plane list is not refilled.
            string s = Strings.Replace(Strings.Replace(Conversions.ToString(ListBox3.SelectedItem), "*", ""), "~", "");
            if (parse(Module2.pthgsx + "\\" + s)) return;
            get_planes(true);
            updatemenus();
        }

        // Section i's name as the slot lists show it, e.g. "Gate 101".
        public string slot_name(int i)
        {
            // Uppercases the header then restores the lower-case endings: "gate 101]" becomes
            // "GATE 101", then "Gate 101"; "none 3]" becomes "None 3".
            string s = Strings.UCase(Strings.Replace(Strings.Split(gapa[i], "\r\n")[0], "]", ""));
            s = Strings.Replace(s, "ATE", "ate");
            s = Strings.Replace(s, "ARKING", "arking");
            return Strings.Replace(s, "ONE", "one");
        }

        public void get_planes(bool k)
        {
            // Only gate and parking sections are listed, each with its parkingsystem value.
            if (k) get_lvcolumns(1);
            for (int i = 1; i <= Information.UBound(gapa); i++)
            {
                string s = slot_name(i);
                if (Strings.InStr(Strings.LCase(s), "gate ") > 0 | Strings.InStr(Strings.LCase(s), "parking ") > 0)
                    lv1.Items.Add(new ListViewItem(new[] { s, get_val(i, "parkingsystem") }));
            }
        }

        // The "key = value" lines of section i as { key, value }.
        public IEnumerable<string[]> get_pairs(int i)
        {
            // Split at the first "=" with both sides trimmed. Lines without "=", such as the
            // header, are skipped, and pairs are produced lazily.
            foreach (string ln in Strings.Split(gapa[i], "\r\n"))
            {
                int p = Strings.InStr(ln, "=");
                if (p > 0) yield return new[] { Strings.Trim(Strings.Left(ln, p - 1)), Strings.Trim(Strings.Mid(ln, p + 1)) };
            }
        }

        // The value of key in section i, "" when the section has no such line.
        public string get_val(int i, string key)
        {
            // The first matching key wins; the comparison is case-sensitive.
            foreach (string[] kv in get_pairs(i))
                if (Operators.CompareString(kv[0], key, false) == 0) return kv[1];
            return "";
        }

        // The item lines of section i whose value is a position "lat lon ...": { key, value }.
        public List<string[]> get_items(int i)
        {
            // Keeps values with at least two words, no comma and a first word that parses as an
            // invariant number. "51.47 -0.45 270" passes; a route "51.47,-0.45 ..." and a lone "1"
            // do not.
            return get_pairs(i).Where(kv =>
            {
                string[] ll = Strings.Split(kv[1], " ");
                return Information.UBound(ll) > 0 && Strings.InStr(kv[1], ",") == 0
                    && double.TryParse(ll[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d);
            }).ToList();
        }

        public PointLatLng to_point(string v)
        {
            // Commas become spaces, so "lat lon" and "lat,lon" both parse; fewer than two fields
            // throws IndexOutOfRangeException.
            string[] ll = Strings.Split(Strings.Replace(Strings.Trim(v), ",", " "), " ");
            return new PointLatLng(Module2.dec_(ll[0]), Module2.dec_(ll[1]));
        }

        // A route value "lat,lon lat,lon ..." as points.
        public List<PointLatLng> to_points(string v)
        {
            List<PointLatLng> r = new List<PointLatLng>();
            // Words without a comma are skipped.
            foreach (string w in Strings.Split(Strings.Trim(v), " "))
                if (Strings.InStr(w, ",") > 0) r.Add(to_point(w));
            return r;
        }

        public void list_select(int n)
        {
            // Any n other than 1, 2 or 7 uses ListBox8.
            ListBox lb = n == 1 ? ListBox1 : n == 2 ? ListBox2 : n == 7 ? ListBox7 : ListBox8;
            if (lb.SelectedIndex < 0) return;
            string s = Conversions.ToString(lb.SelectedItem);
            // The brackets are stripped and get_current_gate turns the name into a section index;
            // a negative result stops the load.
            curgap = Conversions.ToInteger(get_current_gate(Strings.Replace(Strings.Replace(s, "[", ""), "]", "")));
            if (curgap < 0) return;
            Label21.Text = s;
            Label23.Text = s;
            set_orange(false);
            parse_gate();
            List<string[]> it = get_items(curgap);
            // The lookup button shows only when the slot has neither positioned items nor a found
            // stand position.
            Button12.Visible = it.Count == 0 & Strings.Len(slt[curgap]) == 0;
            // Centres on the first positioned item, else on slt; with neither, the map stays where
            // it is.
            if (it.Count > 0) s = it[0][1];
            else if (Strings.Len(slt[curgap]) > 0) s = slt[curgap];
            else return;
            PointLatLng p = to_point(s);
            SafeSetPosition(p.Lat, p.Lng);
        }

        public void parse_gate()
        {
            // Loads the bus, barrier and push-back values of the current section into their
            // controls.
            apply_bus(0, Operators.CompareString(get_val(curgap, "nopassengerbus"), "0", false) == 0);
            apply_bus(1, Operators.CompareString(get_val(curgap, "nopassengerbus_deboarding"), "0", false) == 0);
            CheckBox11.Checked = Operators.CompareString(get_val(curgap, "barrier"), "1", false) == 0;
            CheckBox12.Checked = Operators.CompareString(get_val(curgap, "barrier_deboarding"), "1", false) == 0;
            TextBox7.Text = get_val(curgap, "pushbacklabelleft");
            TextBox12.Text = get_val(curgap, "pushbacklabelright");
            // Cleared after the label boxes are filled, so check_ini does not write them back
            // until pshlab is set again.
            pshlab = false;
            // A trailing "*" marks a route that has a stored value.
            Button8.Text = get_val(curgap, rtkey[0]) == "" ? "Boarding" : "Boarding *";
            Button13.Text = get_val(curgap, rtkey[1]) == "" ? "Deboarding" : "Deboarding *";
            Button14.Text = get_val(curgap, rtkey[2]) == "" ? "Walkers" : "Walkers *";
            chk_chart();
            update_map(false);
            // A pending text-edit flag turns into the unsaved flag once, then resets.
            if (Module2.txted)
            {
                set_sav(true);
                Module2.txted = false;
            }
        }

        private void add_routes(GMapOverlay[] ov, int i, float w)
        {
            for (int t = 0; t <= 2; t++)
            {
                List<PointLatLng> pts = to_points(get_val(i, rtkey[t]));
                // A line needs two or more points. Node markers are added only when the width is
                // above 2, which is the selected slot's case, and their tag "key|j" lets a map
                // click find node j.
                if (pts.Count > 1) ov[t].Routes.Add(new GMapRoute(pts, rtkey[t]) { Stroke = new Pen(rtcol[t], w) });
                for (int j = 0; j < pts.Count && w > 2; j++) ov[t].Markers.Add(new GMarkerGoogle(pts[j], GMarkerGoogleType.blue_dot) { Tag = rtkey[t] + "|" + j });
            }
        }

        public void update_map(bool k)
        {
            // All layers are cleared first, so each call rebuilds the map from gapa and slt.
            remove_layers(false);
            List<PointLatLng> all = new List<PointLatLng>();
            for (int i = 1; i <= Information.UBound(gapa); i++)
            {
                foreach (string[] it in get_items(i))
                {
                    PointLatLng p = to_point(it[1]);
                    all.Add(p);
                    // Red for the selected slot and yellow for other slots when CheckBox13 is
                    // ticked. The tag "key = " is later read back as the item key.
                    if (i == curgap) overlayP.Markers.Add(new GMarkerGoogle(p, GMarkerGoogleType.red_dot) { Tag = it[0] + " = ", ToolTipText = it[0] });
                    else if (CheckBox13.Checked) overlayM.Markers.Add(new GMarkerGoogle(p, GMarkerGoogleType.yellow_dot) { Tag = it[0] + " = ", ToolTipText = slot_name(i) + " " + it[0] });
                }
                if (i == curgap) add_routes(new[] { Paxoverlay, Paxdeboard, Wlkoverlay }, i, 3f);
                else if (CheckBox18.Checked) add_routes(new[] { overlayG, overlayG, overlayG }, i, 1f);
                // A found stand position is drawn as a 40 m square.
                if (Strings.Len(slt[i]) > 0) overlayS.Polygons.Add(CreateSquarePolygon(to_point(slt[i]), 40.0));
            }
            foreach (GMapOverlay ov in new[] { overlayS, overlayM, overlayG, Wlkoverlay, Paxdeboard, Paxoverlay, overlayP })
                GMapControl1.Overlays.Add(ov);
            if (CheckBox17.Checked) plot_taxiways();
            // Fits the view once after a load. The map centres on the box around all items, and
            // the zoom is floored so the box fits inside the map.
            if (nwaprt && all.Count > 0)
            {
                nwaprt = false;
                double minLat = all.Min(p => p.Lat), maxLat = all.Max(p => p.Lat), minLng = all.Min(p => p.Lng), maxLng = all.Max(p => p.Lng);
                GMapControl1.Position = new PointLatLng((minLat + maxLat) / 2.0, (minLng + maxLng) / 2.0);
                GMapControl1.Zoom = Math.Floor(GetZoomFromBounds(minLat, maxLat, minLng, maxLng, GMapControl1.Width, GMapControl1.Height));
            }
            GMapControl1_OnMapZoomChanged();
        }

        public string get_line(int n)
        {
            string[] x = Strings.Split(gapa[curgap], "\r\n");
            // 1-based: get_line(1) is the header line, as stored without its "[". Out-of-range
            // numbers give "".
            if (n < 1 || n > x.Length) return "";
            return x[n - 1];
        }

        public bool srch_list(int n)
        {
            ListBox c = n == 1 ? ListBox1 : n == 2 ? ListBox2 : n == 3 ? ListBox3 : ListBox7;
            string s = Strings.Trim(TextBox10.Text);
            if (Operators.CompareString(s, "", false) == 0) return false;
            for (int i = 0; i <= c.Items.Count - 1; i++)
            {
                // A case-insensitive substring match; the first hit is selected, and list 3 also
                // runs list3_down.
                if (Strings.InStr(Conversions.ToString(c.Items[i]), s, CompareMethod.Text) > 0)
                {
                    c.SelectedIndex = i;
                    if (n == 3) list3_down();
                    return true;
                }
            }
            return false;
        }

        public void search()
        {
            get_lvcolumns(1);
            string s = Strings.Trim(TextBox2.Text);
            if (Operators.CompareString(s, "", false) == 0) return;
            for (int i = 1; i <= Information.UBound(gapa); i++)
            {
                string[] x = Strings.Split(gapa[i], "\r\n");
                // Starts at j = 1 to skip the header line; every matching line becomes a row
                // beside its slot name.
                for (int j = 1; j <= Information.UBound(x); j++)
                    if (Strings.InStr(x[j], s, CompareMethod.Text) > 0) lv1.Items.Add(new ListViewItem(new[] { slot_name(i), x[j] }));
            }
        }

        public void launch_edit()
        {
            TabControl1.SelectedIndex = 2;
            // Module2.tabs mirrors the tab, and map clicks only select items while it is 2.
            Module2.tabs = 2;
            update_map(false);
        }

        // Shows the item key = value for editing: TextBox4 gets "lat lon", the turn and height boxes the rest.
        public void sel_item(string key, string v)
        {
            // v "51.47 -0.45 270 3" gives a position of "51.47 -0.45", turn 270 and height "3"
            // with height enabled. "51.47 -0.45" gives turn 0 and height "0".
            seltxt = key;
            marker_.Text = key + " = ";
            string[] ll = Strings.Split(Strings.Trim(v), " ");
            TextBox4.Text = Information.UBound(ll) > 0 ? ll[0] + " " + ll[1] : "";
            arwang = Information.UBound(ll) > 1 ? Module2.dec_(ll[2]) : 0.0;
            TextBox1.Text = Conversions.ToString(arwang);
            TextBox8.Text = Information.UBound(ll) > 2 ? ll[3] : Conversions.ToString(arwang);
            enable_height(Information.UBound(ll) > 2);
        }

        public void list_edit(int n)
        {
            string key = "";
            // List numbers 5, 6, 10, 11 and 12 find their key through menlist; other numbers skip
            // that lookup.
            ListBox lb = n == 5 ? ListBox5 : n == 10 ? ListBox10 : n == 11 ? ListBox11 : n == 12 ? ListBox12 : n == 6 ? ListBox6 : null;
            if (lb != null)
            {
                if (lb.SelectedIndex < 0) return;
                // Entries are "label,key="; the last entry whose label matches the selected text
                // gives the key.
                foreach (string m in menlist)
                {
                    string[] ss = Strings.Split(m, ",");
                    if (Information.UBound(ss) > 0 && Operators.CompareString(ss[0], Conversions.ToString(lb.SelectedItem), false) == 0)
                        key = Strings.Trim(Strings.Replace(ss[1], "=", ""));
                }
            }
            // 16 selects the deboarding gate position, and 18 to 20 select the three route keys in
            // rtkey order.
            if (n == 16) key = "passengerentergatepos_deb";
            if (n >= 18 & n <= 20) key = rtkey[n - 18];
            if (curgap < 0)
            {
                Module2.draw_route = false;
                Interaction.MsgBox("Select a parking slot/gate.");
                return;
            }
            if (Operators.CompareString(key, "", false) == 0) return;
            // Routes start from an empty value rather than the stored route.
            sel_item(key, n >= 18 ? "" : get_val(curgap, key));
            TextBox4.Enabled = true;
            // Routes skip the cross cursor, because their clicks are handled through draw_route.
            if (n >= 18)
            {
                ListBox17.Items.Clear();
                return;
            }
            Cursor = Cursors.Cross;
            GMapControl1.Cursor = Cursors.Cross;
            Module2.cros = true;
        }

        private void GMapControl1_MouseClick(object sender, MouseEventArgs e)
        {
            // Precedence: route drawing first, then placing the selected item, then selecting the
            // nearest marker.
            if (e.Button != MouseButtons.Left) return;
            PointLatLng p = GMapControl1.FromLocalToLatLng(e.X, e.Y);
            // Coordinates are rounded to 7 decimals and passed through nocoms.
            string lat = Module2.nocoms(Conversions.ToString(Math.Round(p.Lat, 7))), lng = Module2.nocoms(Conversions.ToString(Math.Round(p.Lng, 7)));
            if (Module2.draw_route)
            {
                ListBox17.Items.Add(lat + "," + lng);
                // The index of seltxt in rtkey picks the colour of the temporary route.
                plot_tmp((byte)Array.IndexOf(rtkey, seltxt));
                Button15.Visible = true;
                return;
            }
            if (Module2.cros)
            {
                TextBox4.Text = lat + " " + lng;
                circle_selected(lat, lng);
                plot_new_item(false);
                Button15.Visible = true;
                set_orange(true);
                return;
            }
            if (curgap < 0 || Module2.tabs != 2) return;
            // Otherwise the slot's item or route node nearest to the click, within 12 pixels, is selected.
            double best = 12.0;
            string key = "", v = "";
            foreach (GMapOverlay ov in new[] { overlayP, Paxoverlay, Paxdeboard, Wlkoverlay })
            {
                foreach (GMapMarker m in ov.Markers)
                {
                    // Distance in screen pixels between the click and each marker of the selected
                    // slot's item and route layers.
                    GPoint q = GMapControl1.FromLatLngToLocal(m.Position);
                    double d = Math.Sqrt(Math.Pow(q.X - e.X, 2) + Math.Pow(q.Y - e.Y, 2));
                    if (d >= best) continue;
                    best = d;
                    // Item tags "key = " become "key"; node tags "key|j" keep their index.
                    key = Strings.Trim(Strings.Replace(Conversions.ToString(m.Tag), "=", ""));
                    v = Module2.nocoms(Conversions.ToString(m.Position.Lat)) + " " + Module2.nocoms(Conversions.ToString(m.Position.Lng));
                }
            }
            if (Operators.CompareString(key, "", false) == 0) return;
            clear_listsel();
            // A route node: seltxt becomes "key|j", which apply_ refuses and remove_node uses.
            if (Strings.InStr(key, "|") > 0)
            {
                seltxt = key;
                marker_.Text = Strings.Split(key, "|")[0] + " = ";
                TextBox4.Text = v;
            }
            else
            {
                sel_item(key, get_val(curgap, key));
                Button15.Visible = true;
            }
            string[] ll = Strings.Split(TextBox4.Text, " ");
            // The ring is drawn at the selected position.
            circle_selected(ll[0], ll[1]);
        }

        public void apply_()
        {
            // Nothing is written without a slot or a selected key, or while a route node is
            // selected.
            if (curgap < 0 || Operators.CompareString(Strings.Trim(marker_.Text), "", false) == 0 || Strings.InStr(seltxt, "|") > 0) return;
            string s2;
            if (Module2.draw_route)
            {
                if (Operators.CompareString(wpts, "", false) == 0) return;
                s2 = wpts;
            }
            else
            {
                if (Operators.CompareString(Strings.Trim(TextBox4.Text), "", false) == 0) return;
                // TextBox4 "51.47 -0.45" and turn 90, with Label9 showing height "3", give "51.47
                // -0.45 90 3".
                s2 = Strings.Trim(TextBox4.Text) + " " + Module2.nocoms(Conversions.ToString(arwang));
                if (Label9.Visible) s2 = s2 + " " + Module2.nocoms(Strings.Trim(TextBox8.Text));
            }
            // marker_.Text holds "key = ", so it serves as set_key's key text.
            set_key(marker_.Text, s2);
            Module2.draw_route = false;
            set_orange(false);
            clear_listsel();
            panels_off();
            // Route drawing and selection are cleared first, then parse_gate reloads the controls
            // and map from the new text.
            parse_gate();
        }

        public void replace_line(string key, string s2)
        {
            string[] x = Strings.Split(gapa[curgap], "\r\n");
            for (int i = 1; i <= Information.UBound(x); i++)
            {
                // The first line from index 1 on that contains key case-sensitively is changed;
                // the header at index 0 is never touched.
                if (Strings.InStr(x[i], key) > 0)
                {
                    // A leading "#" means "append the rest after the key": key "barrier =" with
                    // "#1" gives "barrier =1".
                    x[i] = s2.StartsWith("#") ? key + Strings.Mid(s2, 2) : s2;
                    break;
                }
            }
            gapa[curgap] = Strings.Join(x, "\r\n");
        }

        public void check_ini()
        {
            // Flushes a pending push-back label and an open item edit into gapa.
            if (pshlab) chk_pushlab();
            if (Module2.ed) apply_();
        }

        public void plot_new_item(bool k)
        {
            remove_arw();
            overlayarw.Clear();
            string[] ll = Strings.Split(Strings.Trim(TextBox4.Text), " ");
            // Needs at least "lat lon" before anything is drawn.
            if (Information.UBound(ll) < 1) return;
            PointLatLng p = to_point(TextBox4.Text);
            GMapControl1.Overlays.Add(overlayarw);
            // A 12 m yellow arrow from the point along the turn angle.
            overlayarw.Routes.Add(new GMapRoute(new[] { p, OffsetLatLng(p, 12.0, arwang) }, "arrow") { Stroke = new Pen(Color.Yellow, 3f) });
            AddMarker(p);
        }

        public void enable_height(bool k)
        {
            set_hght(!k);
        }

        public void remove_node()
        {
            // seltxt is "key|n" from a node click: key is the route and n the node's position in
            // it.
            string[] sp = Strings.Split(seltxt, "|");
            if (curgap < 0 || Operators.CompareString(sp[0], "", false) == 0) return;
            List<string> pts = new List<string>(Strings.Split(get_val(curgap, sp[0]), " "));
            int n = Conversions.ToInteger(sp[1]);
            // An index past the end leaves the route unchanged.
            if (n >= pts.Count) return;
            // Removes word n of the stored route: "a,b c,d e,f" with n 1 becomes "a,b e,f".
            pts.RemoveAt(n);
            set_key(sp[0] + " = ", string.Join(" ", pts));
            seltxt = "";
            clear_marker();
            panels_off();
            parse_gate();
        }

        private void Button8_Click(object sender, EventArgs e)
        {
            // Starts drawing the boarding route. list_edit(18) selects rtkey[0], and width code 1
            // ticks RadioButton2.
            routebtn(false);
            remove_layers(true);
            Module2.draw_route = true;
            list_edit(18);
            get_path_width(1);
        }

        public void plot_tmp(byte tp)
        {
            List<PointLatLng> pts = new List<PointLatLng>();
            // wpts is rebuilt from every clicked point, so it always matches ListBox17. apply_
            // writes it as the route value.
            wpts = "";
            foreach (object o in ListBox17.Items)
            {
                pts.Add(to_point(Conversions.ToString(o)));
                wpts = Strings.Trim(wpts + " " + Conversions.ToString(o));
            }
            tmpoverlay.Clear();
            if (!GMapControl1.Overlays.Contains(tmpoverlay)) GMapControl1.Overlays.Add(tmpoverlay);
            // A line needs two points; every point gets a green marker.
            if (pts.Count > 1) tmpoverlay.Routes.Add(new GMapRoute(pts, "tmp") { Stroke = new Pen(rtcol[tp], 3f) });
            foreach (PointLatLng p in pts) tmpoverlay.Markers.Add(new GMarkerGoogle(p, GMarkerGoogleType.green_dot));
            GMapControl1.Refresh();
        }

        public void del_waypoints(int n)
        {
            // 3 cancels drawing and redraws the map from the stored text.
            if (n == 3)
            {
                Module2.draw_route = false;
                clear_listsel();
                panels_off();
                set_orange(false);
                update_map(false);
                return;
            }
            // Takes the route key from seltxt, before any "|j".
            string key = Strings.Trim(Strings.Replace(Strings.Split(seltxt, "|")[0], "=", ""));
            int t = Array.IndexOf(rtkey, key);
            if (curgap < 0 || t < 0)
            {
                Interaction.MsgBox("Select a route");
                return;
            }
            Module2.draw_route = false;
            // Maps route index to the button code used by remove_line: boarding gives "1",
            // deboarding "2" and walkers "0".
            remove_line(key + " =", Conversions.ToString(new[] { 1, 2, 0 }[t]));
            parse_gate();
        }

        public void get_path_width(byte lc)
        {
            // One radio button per route width code.
            RadioButton1.Checked = lc == 0;
            RadioButton2.Checked = lc == 1;
            RadioButton3.Checked = lc == 2;
        }

        // Route n of the slot (0 walkers, 1 boarding, 2 deboarding), all three scaled to fit the chart; the chosen one wide.
        public void plot_chart(int n)
        {
            // Maps chart numbers onto rtkey: 0 becomes 2 (walkers), 1 becomes 0 (boarding) and 2
            // becomes 1 (deboarding).
            int t = (n + 2) % 3;
            List<PointLatLng> all = new List<PointLatLng>();
            // The bounds cover all three routes, so each call to plot_chart uses the same scale.
            foreach (string k in rtkey) all.AddRange(to_points(get_val(curgap, k)));
            List<PointLatLng> pts = to_points(get_val(curgap, rtkey[t]));
            if (pts.Count < 2) return;
            // Longitude is multiplied by the cosine of the lowest latitude, so both axes show
            // roughly equal distances.
            double minLat = all.Min(p => p.Lat), minLng = all.Min(p => p.Lng), cosLat = Math.Cos(minLat * Math.PI / 180.0);
            // Fits the box inside 10 px margins, and the 1E-9 floor avoids division by zero. For
            // 420×220, a lng span of 0.002 × cos 51° ≈ 0.00126 and a lat span of 0.001:
            // min(400/0.00126, 200/0.001) = 200000.
            double scale = Math.Min((bmp1.Width - 20) / Math.Max((all.Max(p => p.Lng) - minLng) * cosLat, 1E-9), (bmp1.Height - 20) / Math.Max(all.Max(p => p.Lat) - minLat, 1E-9));
            // The route whose radio button is ticked is drawn 5 px wide; the others are 1 px.
            bool wide = (RadioButton1.Checked ? 0 : RadioButton2.Checked ? 1 : 2) == n;
            using (Graphics g = Graphics.FromImage(bmp1))
                g.DrawLines(new Pen(rtcol[t], wide ? 5f : 1f), pts.Select(p => new PointF((float)(10 + (p.Lng - minLng) * cosLat * scale), (float)(bmp1.Height - 10 - (p.Lat - minLat) * scale))).ToArray());
            PictureBox7.Image = bmp1;
        }

        public void UpdateTrashHover(PictureBox pb)
        {
            HighlightTrash(pb, true);
            isTrashHover = true;
        }

        public void HighlightTrash(PictureBox pb, bool k)
        {
            // Orange while highlighted, the normal control colour otherwise.
            pb.BackColor = k ? Color.Orange : SystemColors.Control;
        }

        public void save_ini(string path)
        {
            // Joining with "\r\n[" puts back each section's opening bracket; gapa[0] is written
            // first, without one.
            Module2.savetext(path, Strings.Join(gapa, "\r\n["));
            curf = path;
            updatemenus();
        }

        public bool chk_code(byte aa)
        {
            // Code 3 checks the text in Form4's editor; other codes check the current section with
            // its "[" put back.
            string s = aa == 3 ? My.MyProject.Forms.Form4.Texttmp.Text : "[" + gapa[curgap];
            string[] x = Strings.Split(Strings.Replace(s, "\r\n", "\n"), "\n");
            // Returns true when the first line does not match the section header, compared
            // case-insensitively, or when a later line starts another section.
            if (Operators.CompareString(Strings.LCase(Strings.Trim(x[0])), Strings.LCase("[" + get_line(1)), false) != 0) return true;
            for (int i = 1; i <= Information.UBound(x); i++)
                if (Strings.Left(Strings.Trim(x[i]), 1) == "[") return true;
            return false;
        }

        // Writes "ns value" into the slot: the line is replaced when the key is there, else added.
        public void set_key(string ns, string v)
        {
            // The key text is found anywhere in the section. A "#" prefix tells replace_line to
            // keep the key and append v. With no match the pair goes on a new last line, such as
            // "barrier =1".
            if (Strings.InStr(gapa[curgap], ns) > 0) replace_line(ns, "#" + v);
            else
            {
                chk_crlf(0);
                gapa[curgap] = gapa[curgap] + ns + v + "\r\n";
            }
            set_sav(true);
        }

        public void chk_pushlab()
        {
            // Both labels are written even if only one changed.
            set_key("pushbacklabelleft = ", TextBox7.Text);
            set_key("pushbacklabelright = ", TextBox12.Text);
            pshlab = false;
        }

        public void set_barrier(int n)
        {
            CheckBox c = n == 11 ? CheckBox11 : CheckBox12;
            // 11 writes CheckBox11's state as "barrier" and any other number writes CheckBox12's
            // as "barrier_deboarding", each as 1 or 0.
            set_key(n == 11 ? "barrier =" : "barrier_deboarding =", c.Checked ? "1" : "0");
        }

        public string create_ini(string rec, int aa)
        {
            string[] ss = Strings.Split(rec, "|");
            // Field 0 gives the type, and fields 2 and 3 the number and side letter. "GATE", "12"
            // and "R" give "[Gate 12R ]\r\n", and create_new_profile later removes the space.
            string s = "[" + CapitaliseFirst(Strings.LCase(ss[0])) + " " + ss[2] + ss[3] + " ]\r\n";
            // Field 6 equal to "1" adds the jetway line.
            if (Operators.CompareString(ss[6], "1", false) == 0) s = s + "hasjetway = 1\r\n";
            return s + inip1;
        }

        public long get_score(int i, int aa)
        {
            // The score is the number of "key = value" lines with a non-empty value. Code 1 also
            // stores it in scr.
            long n = get_pairs(i).Count(kv => Operators.CompareString(kv[1], "", false) != 0);
            if (aa == 1) scr[i] = Conversions.ToString(n);
            return n;
        }

        public void plot_taxiways()
        {
            if (GMapControl1.Overlays.Contains(overlayK)) GMapControl1.Overlays.Remove(overlayK);
            overlayK.Clear();
            // The first four letters of ftrim(curf) are matched, in upper case, against the first
            // field of each tx line.
            if (CheckBox17.Checked & Strings.Len(ftrim(curf)) >= 4)
            {
                string icao = Strings.UCase(Strings.Left(ftrim(curf), 4));
                foreach (string ln in Strings.Split(Module2.loadtext(Application.StartupPath + "\\system\\tx"), "\r\n"))
                {
                    string[] ss = Strings.Split(ln, "|");
                    // Each matching line's second field is read as a route of "lat,lon" points.
                    if (Information.UBound(ss) > 0 && Operators.CompareString(ss[0], icao, false) == 0)
                        overlayK.Routes.Add(new GMapRoute(to_points(ss[1]), "taxiway") { Stroke = new Pen(Color.Yellow, 2f) });
                }
                // Inserted at index 0, ahead of the layers update_map adds.
                GMapControl1.Overlays.Insert(0, overlayK);
            }
            GMapControl1.Refresh();
        }
    }
}
