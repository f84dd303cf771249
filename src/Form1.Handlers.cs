/*
 * Handles the main form's menu, button, list and map events for editing airport profile .ini files
 * drawn on a GMap.NET map, plus a few geometry and UI-state helpers. Most handlers share form
 * state: arwang holds the heading of the selected item, Module2.arrow and Module2.ed record an
 * edit in progress, sav marks unsaved changes, and sel3 and curgap track the chosen profile and
 * gate. The rotate buttons change arwang, redraw through plot_new_item and then mark the edit with
 * set_orange and btn4. Overlays are shown or hidden by zoom level, and the recent-file list mf is
 * reordered as files are opened.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace gsx
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Opens the log at Module2.pthlg in Notepad; FileSystem.Dir returns an empty string when
		/// the file is absent, which shows a message instead, and the path is quoted so spaces in
		/// it survive the Shell command line.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
		private void ErrorLogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (Operators.CompareString(FileSystem.Dir(Module2.pthlg), "", false) == 0)
			{
				Interaction.MsgBox("No log found");
				return;
			}
			Interaction.Shell("NOTEPAD.EXE \"" + Module2.pthlg + "\"", AppWinStyle.NormalFocus);
		}

		private void TextBox8_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Any key typed into the heading box enables the orange Button4 and marks the form as
			// being edited.
			btn4(true);
			Module2.ed = true;
		}

		private void Button2_Click_1(object sender, EventArgs e)
		{
			list_edit(16);
			enable_lists(false);
			get_path_width(2);
		}

		private void ListBox3_MouseDown(object sender, MouseEventArgs e)
		{
			if (Control.MouseButtons == MouseButtons.Left)
			{
				list3_down();
			}
		}

		/// <summary>
		/// With unsaved changes pending, it asks to save, clears the flag and puts the selection
		/// back to sel3, returning without loading, so the user must click again to switch
		/// profiles. Otherwise it records the new selection, loads it through get_list3 and resets
		/// curgap to -1, so Button11 will demand a gate click before editing.
		/// </summary>
		public void list3_down()
		{
			if (sav == true)
			{
				if (Interaction.MsgBox("Save changes before continuing ?", MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
				{
					save_ini(curf);
				}
				set_sav(false);
				ListBox3.SelectedIndex = sel3;
				return;
			}
			sel3 = ListBox3.SelectedIndex;
			nwaprt = true;
			Module2.hon();
			get_list3();
			curgap = -1;
			CheckBox13.Enabled = false;
			Module2.hof();
		}

		private void Button11_Click(object sender, EventArgs e)
		{
			// Cleared first so that only an edit made inside this Form4 session counts as a change
			// below.
			Module2.txted = false;
			if (curgap < 0)
			{
				Interaction.MsgBox("Click on Gate/Parking");
				return;
			}
			if (pshlab == true)
			{
				chk_pushlab();
			}
			chk_code(0);
			Form4 form = My.MyProject.Forms.Form4;
			if (curgap > -1)
			{
				// The gate text is shown with a leading "[" and Strings.Mid(..., 2) strips that
				// first character again on return, so gapa keeps its stored form.
				form.Texttmp.Text = "[" + gapa[curgap];
			}
			form.Text = Label23.Text;
			form.TextBox1.Text = srchtxt;
			
			form.ShowDialog();
			if (Module2.txted == true)
			{
				// When chk_code(3) returns true the edited text is discarded and gapa is left
				// unchanged.
				if (chk_code(3))
				{
					Interaction.MsgBox("Code has not been applied");
					return;
				}
				gapa[curgap] = Strings.Mid(form.Texttmp.Text, 2);
				parse_gate();
			}
			// The search text is kept even when the dialog is cancelled, so it reappears next
			// time.
			srchtxt = form.TextBox1.Text;
		}

		private void Button5_Click_1(object sender, EventArgs e)
		{
			srch_slot();
		}

		private void ListBox3_MouseUp(object sender, MouseEventArgs e)
		{
			chk_py();
		}

		private void HomePageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Process.Start opens the URL in the default browser; a failure is recorded and
			// cleared, so nothing is shown to the user.
			string url = "https://www.flightsim-tools.example/flightsim/gsx.html";
			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private void Button1_Click(object sender, EventArgs e)
		{
			if (!GMapControl1.Overlays.Contains(overlayc) && Module2.arrow == false)
			{
				Interaction.MsgBox("Select an item");
				return;
			}
			if (CheckBox4.Checked)
			{
				// Step is 10 degrees when CheckBox4 is ticked, otherwise 0.5; the modulo wraps,
				// e.g. 359.5 + 0.5 gives 0.
				arwang = (arwang + 10.0) % 360.0;
			}
			else
			{
				arwang = (arwang + 0.5) % 360.0;
			}
			TextBox1.Text = Conversions.ToString(arwang);
			TextBox8.Text = Conversions.ToString(arwang);
			plot_new_item(false);
			set_orange(true);
			btn4(true);
			Module2.arrow = true;
		}

		private void Button9_Click(object sender, EventArgs e)
		{
			if (!GMapControl1.Overlays.Contains(overlayc) && Module2.arrow == false)
			{
				Interaction.MsgBox("Select an item");
				return;
			}
			if (CheckBox4.Checked)
			{
				arwang = (arwang - 10.0) % 360.0;
			}
			else
			{
				arwang = (arwang - 0.5) % 360.0;
			}
			// C# % keeps the sign of the dividend, so 5 - 10 gives -5, which becomes 355 here.
			if (arwang < 0.0)
			{
				arwang = 360.0 + arwang;
			}
			TextBox1.Text = Conversions.ToString(arwang);
			TextBox8.Text = Conversions.ToString(arwang);
			plot_new_item(false);
			set_orange(true);
			btn4(true);
			Module2.arrow = true;
		}

		private void ListBox18_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void ListBox6_MouseUp(object sender, MouseEventArgs e)
		{
			list_edit(6);
			enable_lists(false);
		}

		private void Button23_Click(object sender, EventArgs e)
		{
			string icao = Strings.Trim(TextBox13.Text);
			// Only a trimmed entry of exactly four characters is accepted before the search URL is
			// built.
			if (Strings.Len(icao) != 4)
			{
				Interaction.MsgBox("Enter ICA0 of airport");
				return;
			}
			icao = Strings.Left(icao, 4);
			if (Operators.CompareString(icao, "", false) == 0)
			{
				Interaction.MsgBox("Enter ICA0 of airport");
				return;
			}
			string url = "https://flightsim.to/search/?q=" + icao + "+GSX";
			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
                ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private void Button26_Click(object sender, EventArgs e)
		{
			// Cross cursors and Module2.cros mark placement mode; the marker_ text set here
			// becomes the Tag of markers created by AddMarker.
			Cursor = Cursors.Cross;
			GMapControl1.Cursor = Cursors.Cross;
			Module2.cros = true;
			seltxt = ";new_pos";
			marker_.Text = seltxt + " = ";
		}

		private void GMapControl1_Load(object sender, EventArgs e)
		{
		}

		private void CheckBox6_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void CheckBox6_MouseUp(object sender, MouseEventArgs e)
		{
			calc_score();
		}

		private void CheckBox11_MouseUp(object sender, MouseEventArgs e)
		{
			set_barrier(11);
		}

		private void CheckBox12_MouseUp(object sender, MouseEventArgs e)
		{
			set_barrier(12);
		}

		public bool HasDecimalPart(double value)
		{
			// Math.Truncate rounds toward zero, so 2.5 and -2.5 give true while 3.0 gives false.
			return value != Math.Truncate(value);
		}

		private void NewFromICAOToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Module2.tmpicao = "";
			if (Operators.CompareString(curf, "", false) != 0)
			{
				// Prefills the dialog with the first four characters of the trimmed current file
				// name; Form3 may clear or change Module2.tmpicao, and only a non-empty value
				// creates a profile.
				Module2.tmpicao = ftrim(curf);
				Module2.tmpicao = Module2.tmpicao.Substring(0, 4);
			}
			gsx.My.MyProject.Forms.Form3.ShowDialog();
			if (Operators.CompareString(Module2.tmpicao, "", false) != 0)
			{
				create_new_profile();
			}
		}

		private void NewGateParkingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Module2._newgate = "";
			gsx.My.MyProject.Forms.Form6.ShowDialog();
			if (Operators.CompareString(Module2._newgate, "", false) != 0)
			{
				string template = Module2.loadtext(Application.StartupPath + "\\system\\inp1");
				if (Operators.CompareString(template, "", false) != 0)
				{
					Module2.dat = "";
					// Rebuilds the profile text by putting each gapa section back behind a "[" and
					// replacing "[[" with "[" for entries that already begin with one, then
					// appends the new gate as a lower-case section followed by the template from
					// system\inp1. When the template is empty, nothing happens.
					for (int i = 0; i <= Information.UBound(gapa, 1); i++)
					{
						Module2.dat = Module2.dat + "[" + gapa[i] + "\r\n";
					}
					Module2.dat = Strings.Replace(Module2.dat, "[[", "[");
					Module2.dat = Module2.dat + "\r\n[" + Strings.LCase(Module2._newgate) + "]\r\n" + template;
					new_profile();
				}
			}
		}

		private void GMapControl1_OnMapDoubleClick(GMap.NET.PointLatLng pointClick, MouseEventArgs e)
		{
		}

		private void PictureBox12_Click(object sender, EventArgs e)
		{
			del_waypoints(3);
		}

		private void PictureBox4_Click_1(object sender, EventArgs e)
		{
			del_waypoints(4);
		}

		private void PictureBox4_MouseMove(object sender, MouseEventArgs e)
		{
			UpdateTrashHover(PictureBox4);
		}

		private void CheckBox13_MouseUp(object sender, MouseEventArgs e)
		{
			update_map(false);
		}

		private void PictureBox12_MouseMove(object sender, MouseEventArgs e)
		{
			UpdateTrashHover(PictureBox12);
		}

		private void Panel8_MouseMove(object sender, MouseEventArgs e)
		{
			// Moving over the panel means the pointer has left both trash icons, so both
			// highlights and the hover flag are cleared.
			HighlightTrash(PictureBox12, false);
			HighlightTrash(PictureBox4, false);
			isTrashHover = false;
		}

		private void CheckBox18_MouseUp(object sender, MouseEventArgs e)
		{
			update_map(false);
		}

		private void Label1_Click(object sender, EventArgs e)
		{
		}

		private void PictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			UpdateTrashHover(PictureBox1);
		}

		private void CheckBox17_MouseUp(object sender, MouseEventArgs e)
		{
			plot_taxiways();
			// Module2.msg[n] equal to 0 lets a notice through; show_msg receives the index, so a
			// notice can be suppressed.
			if (Module2.msg[11] == 0)
			{
				show_msg(11, "Taxiways are based on pre 2026 navdata");
			}
		}

		private void Button27_Click(object sender, EventArgs e)
		{
			if (lv1.Items.Count == 0)
			{
				return;
			}
			string rows = "";
			for (int i = 0; i < lv1.Items.Count; i++)
			{
				// Each row is written as the text of the first column, a comma and the second
				// column; this needs the two columns that get_lvcolumns(1) creates.
				rows = rows + lv1.Items[i].Text + "," + lv1.Items[i].SubItems[1].Text + "\r\n";
			}
			Clipboard.SetText(rows);
			Interaction.MsgBox("results copied");
		}

		private void MapMenu_Click(object sender, EventArgs e)
		{
			// Gives the map menu radio-style behaviour: every item in the dropdown is unchecked,
			// then the clicked one is checked.
			ToolStripMenuItem chosen = (ToolStripMenuItem)sender;
			foreach (ToolStripMenuItem item in MapsToolStripMenuItem.DropDownItems)
			{
				item.Checked = false;
			}
			chosen.Checked = true;
		}

		private void Panel1_Paint(object sender, PaintEventArgs e)
		{
		}

		private void Button6_Click(object sender, EventArgs e)
		{
			if (!GMapControl1.Overlays.Contains(overlayc) && Module2.arrow == false)
			{
				Interaction.MsgBox("Select an item");
				return;
			}
			// Uses CheckBox3 instead of CheckBox4, so the step is 9.5 or 0.5 degrees, and only
			// TextBox8 is updated.
			arwang = (arwang + 0.5 + (CheckBox3.Checked ? 9 : 0)) % 360.0;
			TextBox8.Text = Conversions.ToString(arwang);
			plot_new_item(false);
			set_orange(true);
			btn4(true);
			Module2.arrow = true;
		}

		/// <summary>
		/// Orange marks an edit in progress; green also clears Module2.arrow. Module2.ed follows k,
		/// and the route buttons are enabled only when no edit is pending.
		/// </summary>
		public void set_orange(bool k)
		{
			if (k == true)
			{
				Label23.BackColor = Color.Orange;
			}
			else
			{
				Label23.BackColor = Color.LightGreen;
				Module2.arrow = false;
			}
			Module2.ed = k;
			routebtn(k == false);
		}

		private void Label21_Click(object sender, EventArgs e)
		{
		}

		private void TabPage3_Click(object sender, EventArgs e)
		{
		}

		private void Button7_Click(object sender, EventArgs e)
		{
			if (!GMapControl1.Overlays.Contains(overlayc) && Module2.arrow == false)
			{
				Interaction.MsgBox("Select an item");
				return;
			}
			// The step here is 0.5 or 9.5 degrees, and one negative result is brought back into
			// range by adding 360.
			arwang = arwang - 0.5 - (CheckBox3.Checked ? 9 : 0) % 360.0;
			if (arwang < 0.0)
			{
				arwang = 360.0 + arwang;
			}
			TextBox8.Text = Conversions.ToString(arwang);
			plot_new_item(false);
			set_orange(true);
			btn4(true);
			Module2.arrow = true;
		}

		private void PictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			// get_folder may change sel3; when it is not -1 afterward, the earlier selection is
			// restored before list3_down runs.
			int prev = sel3;
			get_folder("");
			if (sel3 != -1)
			{
				sel3 = prev;
				ListBox3.SelectedIndex = sel3;
			}
			list3_down();
		}

		public void add16(object s1)
		{
		}

		private void GMapControl1_OnMapZoomChanged()
		{
			// Fractional zoom is rounded, so 16.6 counts as 17: overlayP, overlayM, pushpp and
			// Paxoverlay are shown, while overlayG, overlayB and overlayS wait until the rounded
			// zoom exceeds 17. At 15 or below every one of these overlays is hidden. Only overlays
			// already on the control are touched.
			mapzoom = checked((int)Math.Round(GMapControl1.Zoom));
			if (overlayP != null)
			{
				// Lets pending window messages run before the visibility flags change.
				Application.DoEvents();
				if (mapzoom > 15)
				{
					if (GMapControl1.Overlays.Contains(overlayP) && overlayP.IsVisibile == false)
					{
						overlayP.IsVisibile = true;
					}
					if (GMapControl1.Overlays.Contains(overlayM) && overlayM.IsVisibile == false)
					{
						overlayM.IsVisibile = true;
					}
					if (mapzoom > 17)
					{
						if (GMapControl1.Overlays.Contains(overlayG) && overlayG.IsVisibile == false)
						{
							overlayG.IsVisibile = true;
						}
						if (GMapControl1.Overlays.Contains(overlayB) && overlayB.IsVisibile == false)
						{
							overlayB.IsVisibile = true;
						}
						if (GMapControl1.Overlays.Contains(overlayS) && overlayS.IsVisibile == false)
						{
							overlayS.IsVisibile = true;
						}
					}
					else
					{
						if (GMapControl1.Overlays.Contains(overlayG))
						{
							overlayG.IsVisibile = false;
						}
						if (GMapControl1.Overlays.Contains(overlayB))
						{
							overlayB.IsVisibile = false;
						}
						if (GMapControl1.Overlays.Contains(overlayS))
						{
							overlayS.IsVisibile = false;
						}
					}
					if (GMapControl1.Overlays.Contains(pushpp) && pushpp.IsVisibile == false)
					{
						pushpp.IsVisibile = true;
					}
					if (GMapControl1.Overlays.Contains(Paxoverlay) && Paxoverlay.IsVisibile == false)
					{
						Paxoverlay.IsVisibile = true;
					}
					GMapControl1.Refresh();
				}
				else
				{
					if (GMapControl1.Overlays.Contains(overlayP))
					{
						overlayP.IsVisibile = false;
					}
					if (GMapControl1.Overlays.Contains(overlayM))
					{
						overlayM.IsVisibile = false;
					}
					if (GMapControl1.Overlays.Contains(overlayG))
					{
						overlayG.IsVisibile = false;
					}
					if (GMapControl1.Overlays.Contains(overlayS))
					{
						overlayS.IsVisibile = false;
					}
					if (GMapControl1.Overlays.Contains(overlayB))
					{
						overlayB.IsVisibile = false;
					}
					if (GMapControl1.Overlays.Contains(pushpp))
					{
						pushpp.IsVisibile = false;
					}
					if (GMapControl1.Overlays.Contains(Paxoverlay))
					{
						Paxoverlay.IsVisibile = false;
					}
					GMapControl1.Refresh();
				}
			}
		}

		/// <summary>
		/// Builds a circle from segments + 1 points using a small-distance approximation on a
		/// sphere of radius 6378137 m, with longitude offsets widened by 1/cos(latitude). A 100 m
		/// radius gives a latitude offset of about 100 / 6378137 rad, which is roughly 0.0009
		/// degrees. Angle 0 is due east of the center. The fill is transparent, so only the outline
		/// in cl draws.
		/// </summary>
		private GMapPolygon CreateCirclePolygon(PointLatLng center, double radiusMeters, Color cl, int segments = 60)
		{
			List<PointLatLng> list = new List<PointLatLng>();
			double latR = center.Lat * Math.PI / 180.0;
			for (int i = 0; i <= segments; i++)
			{
				double angle = i * 2 * Math.PI / segments;
				double dLat = radiusMeters / 6378137.0 * Math.Sin(angle);
				double dLng = radiusMeters / (6378137.0 * Math.Cos(latR)) * Math.Cos(angle);
				double lat = center.Lat + dLat * 180.0 / Math.PI;
				double lng = center.Lng + dLng * 180.0 / Math.PI;
				list.Add(new PointLatLng(lat, lng));
			}
			// The loop already ends on the starting angle, and this adds the first point once more
			// to close the ring.
			list.Add(list[0]);
			return new GMapPolygon(list, "circle")
			{
				Fill = new SolidBrush(Color.Transparent),
				Stroke = new Pen(cl, 2f)
			};
		}

		/// <summary>
		/// aa picks the key: 0 for "approach'", 1 for "pos'", 2 for "label'"; other values, or a
		/// missing key, give "". The result is the text between the first and second colon after
		/// the key, untrimmed: "pos': 12.3, 4.5" yields " 12.3, 4.5".
		/// </summary>
		public string get_pushpos(string s1, byte aa)
		{
			int pos = 0;
			switch (aa)
			{
				case 0:
					pos = Strings.InStr(s1, "approach'", CompareMethod.Binary);
					break;
				case 1:
					pos = Strings.InStr(s1, "pos'", CompareMethod.Binary);
					break;
				case 2:
					pos = Strings.InStr(s1, "label'", CompareMethod.Binary);
					break;
			}
			if (pos > 0)
			{
				string[] parts = Strings.Split(Strings.Mid(s1, pos), ":");
				if (parts != null && parts.Length > 1)
				{
					return parts[1];
				}
			}
			return "";
		}

		public void panels_off()
		{
			Panel6.Visible = false;
			Button15.Visible = false;
			PictureBox2.Visible = false;
			Panel7.Visible = false;
			enable_lists(true);
		}

		public void remove_circle()
		{
			if (GMapControl1.Overlays.Contains(overlayc))
			{
				GMapControl1.Overlays.Remove(overlayc);
			}
		}

		private void AddMarker(PointLatLng position)
		{
			GMarkerGoogle marker = new GMarkerGoogle(position, GMarkerGoogleType.red_dot);
			// The Tag takes the current marker_ text, e.g. ";new_pos = " after Button26, plus a
			// line break.
			marker.Tag = marker_.Text + "\r\n";
			overlayarw.Markers.Add(marker);
			GMapControl1.Refresh();
		}

		/// <summary>
		/// Removes the arrow overlay, resets the label to green, and logs the cancel line in
		/// TextBox11 through add11.
		/// </summary>
		public void cancel_arrow()
		{
			remove_arw();
			GMapControl1.Refresh();
			set_orange(false);
			Module2.arrow = false;
			add11("arrow =-1 cancel arrow");
		}

		public void add11(string s1)
		{
			TextBox11.Text = TextBox11.Text + s1 + "\r\n";
		}

		public void remove_arw()
		{
			if (GMapControl1.Overlays.Contains(overlayarw))
			{
				GMapControl1.Overlays.Remove(overlayarw);
			}
		}

		/// <summary>
		/// Shows the current file as the caption, with a trailing "*" while changes are unsaved;
		/// clearing the flag also ends the edit state in Module2.ed.
		/// </summary>
		public void set_sav(bool k)
		{
			sav = k;
			string caption = curf;
			if (k)
			{
				caption += "*";
			}
			else
			{
				Module2.ed = false;
			}
			Button24.Visible = true;
			cap(caption);
		}

		/// <summary>
		/// Uses a flat 111320 m per degree of latitude, with longitude scaled by 1/cos(latitude). A
		/// 100 m side gives a half-width of 50 m, about 0.00045 degrees of latitude. The ring runs
		/// NW, NE, SE, SW and back to NW to close.
		/// </summary>
		private GMapPolygon CreateSquarePolygon(PointLatLng center, double sideMeters)
		{
			double half = sideMeters / 2.0;
			double dLat = half / 111320.0;
			double dLng = half / (111320.0 * Math.Cos(center.Lat * Math.PI / 180.0));
			PointLatLng northWest = new PointLatLng(center.Lat + dLat, center.Lng - dLng);
			PointLatLng northEast = new PointLatLng(center.Lat + dLat, center.Lng + dLng);
			PointLatLng southEast = new PointLatLng(center.Lat - dLat, center.Lng + dLng);
			PointLatLng southWest = new PointLatLng(center.Lat - dLat, center.Lng - dLng);
			List<PointLatLng> list = new List<PointLatLng> { northWest, northEast, southEast, southWest, northWest };
			return new GMapPolygon(list, "square")
			{
				Fill = new SolidBrush(Color.FromArgb(10, Color.Blue)),
				Stroke = new Pen(Color.Blue, 2f)
			};
		}

		private void TextBox4_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			TextBox4.Text = "";
		}

		/// <summary>
		/// Fits the bounds to the map using 256-pixel Web Mercator tiles and takes the smaller of
		/// the horizontal and vertical zooms, so both spans fit. With a width of 1024 px and a 0.01
		/// degree longitude span, zoomX = log2(1024*360/2.56), about 17.1. Spans are floored at
		/// 1e-7 so a single point does not divide by zero, and the result is clamped to 1..20.
		/// </summary>
		private double GetZoomFromBounds(double minLat, double maxLat, double minLon, double maxLon, int mapWidthPx, int mapHeightPx)
		{
			double lonSpan = Math.Abs(maxLon - minLon);
			if (lonSpan < 1E-07)
			{
				lonSpan = 1E-07;
			}
			double zoomX = Math.Log(mapWidthPx * 360.0 / (lonSpan * 256.0), 2.0);
			double minLatR = minLat * Math.PI / 180.0;
			double maxLatR = maxLat * Math.PI / 180.0;
			// Mercator y = ln(tan(pi/4 + lat/2)); the full map height spans 2*pi in these units.
			double minY = Math.Log(Math.Tan(Math.PI / 4.0 + minLatR / 2.0));
			double maxY = Math.Log(Math.Tan(Math.PI / 4.0 + maxLatR / 2.0));
			double ySpan = Math.Abs(maxY - minY);
			if (ySpan < 1E-07)
			{
				ySpan = 1E-07;
			}
			double zoomY = Math.Log(mapHeightPx * (Math.PI * 2.0) / (ySpan * 256.0), 2.0);
			double zoom = Math.Min(zoomX, zoomY);
			if (zoom < 1.0)
			{
				zoom = 1.0;
			}
			if (zoom > 20.0)
			{
				zoom = 20.0;
			}
			return zoom;
		}

		/// <summary>
		/// Enabled means orange with normal text, disabled means light grey with dark grey text;
		/// the flat style is required for BackColor to show.
		/// </summary>
		public void btn4(bool k)
		{
			Button4.FlatStyle = FlatStyle.Flat;
			Button4.Enabled = k;
			if (k == true)
			{
				Button4.BackColor = Color.Orange;
				Button4.ForeColor = SystemColors.ControlText;
			}
			else
			{
				Button4.BackColor = Color.FromArgb(230, 230, 230);
				Button4.ForeColor = Color.DarkGray;
			}
		}

		public void get_lvcolumns(int aa)
		{
			if (aa != 1)
			{
				return;
			}
			// Clear removes both items and columns, so the list is rebuilt with only Gate and
			// Item.
			lv1.Clear();
			lv1.View = View.Details;
			lv1.FullRowSelect = true;
			lv1.Columns.Add("Gate").Width = 100;
			lv1.Columns.Add("Item").Width = 250;
		}

		private void Form1_Shown(object sender, EventArgs e)
		{
			if (Module2.msg[0] == 0)
			{
				show_msg(0, "Backup GSX's Profile Folder.\r\n\r\nGSX Mapper cannot restore Or recover previous versions once changes are saved.");
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
		public void chk_py()
		{
			// Looks for a .py file beside the current .ini; if one exists, nosav is set false and
			// notice 5 is shown unless suppressed.
			string py = Strings.Replace(curf, ".ini", ".py", 1, -1, CompareMethod.Binary);
			if (Operators.CompareString(curf, "", false) == 0)
			{
				return;
			}
			if (Operators.CompareString(FileSystem.Dir(py), "", false) != 0)
			{
				nosav = false;
				if (Module2.msg[5] == 0)
				{
					show_msg(5, "Profile includes a .py file.\r\n\r\nRouting Edits may have no effect.");
				}
			}
		}

		private void Button3_Click(object sender, EventArgs e)
		{
			search();
		}

		/// <summary>
		/// Returns the initial great-circle bearing in degrees clockwise from north, normalised
		/// from Atan2's -180..180 into 0..360. From (0,0) to (0,1), y = sin(1°) and x = 0, so the
		/// result is 90.
		/// </summary>
		public double Bearing(double lat1, double lon1, double lat2, double lon2)
		{
			double lat1R = lat1 * Math.PI / 180.0;
			double lat2R = lat2 * Math.PI / 180.0;
			double dLonR = (lon2 - lon1) * Math.PI / 180.0;
			double y = Math.Sin(dLonR) * Math.Cos(lat2R);
			double x = Math.Cos(lat1R) * Math.Sin(lat2R) - Math.Sin(lat1R) * Math.Cos(lat2R) * Math.Cos(dLonR);
			double theta = Math.Atan2(y, x);
			return (theta * 180.0 / Math.PI + 360.0) % 360.0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
		public void get_menu_file(int aa)
		{
			// mf is the recent-file list; an entry that is blank, or whose .ini no longer exists,
			// is cleared or skipped.
			string file = mf[aa];
			if (Operators.CompareString(Strings.Trim(mf[aa]), "", false) == 0)
			{
				return;
			}
			Module2.hon();
			try
			{
				if (Strings.InStr(file, ".ini") > 0)
				{
					if (Operators.CompareString(FileSystem.Dir(file), "", false) == 0)
					{
						Module2.hof();
						Interaction.MsgBox("Cannot find ini");
						mf[aa] = "";
						return;
					}
					if (aa != 0)
					{
						// Moves the opened file to the front by shifting earlier entries down one
						// place: for aa = 2, mf[2] takes mf[1], mf[1] takes mf[0], and mf[0]
						// becomes the file.
						for (int i = aa; i >= 1; i--)
						{
							mf[i] = mf[i - 1];
						}
						mf[0] = file;
					}
					ListBox3.SelectedIndex = -1;
					// A true result from parse stops here without loading planes or updating
					// menus.
					if (parse(file))
					{
						return;
					}
					get_planes(true);
					// A file that produced no list rows is dropped from the front of the recent
					// list.
					if (lv1.Items.Count == 0)
					{
						mf[0] = "";
					}
					updatemenus();
				}
				else
				{
					updatemenus();
				}
				Module2.hof();
			}
			catch (Exception ex)
			{
                // On any exception the menus are still refreshed and Module2.hof still runs.
                ProjectData.SetProjectError(ex);
				updatemenus();
				Module2.hof();
				ProjectData.ClearProjectError();
			}
		}
	}
}
