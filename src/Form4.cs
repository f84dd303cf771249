/*
 * Edits a slot's text in a multiline box with a case-insensitive find. OK closes with
 * DialogResult.OK and sets Module2.txted, while Cancel or Escape closes without touching that
 * flag.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace gsx
{
    // Code editor of one slot's section; OK sets Module2.txted.
    public class Form4 : Form
    {
        /// <summary>
        /// HideSelection is off, so a found match stays highlighted while the focus is on the Find
        /// button.
        /// </summary>
        public TextBox Texttmp = new TextBox { Left = 10, Top = 40, Width = 560, Height = 400, Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, HideSelection = false };
        public TextBox TextBox1 = new TextBox { Left = 10, Top = 10, Width = 200 };
        public Button Button3 = new Button { Text = "Find", Left = 220, Top = 8 };
        public Button Button1 = new Button { Text = "OK", Left = 414, Top = 450, DialogResult = DialogResult.OK };
        public Button Button2 = new Button { Text = "Cancel", Left = 495, Top = 450, DialogResult = DialogResult.Cancel };

        public Form4()
        {
            ClientSize = new System.Drawing.Size(580, 485);
            // Texttmp is added first, so it is Controls[0].
            Controls.AddRange(new Control[] { Texttmp, TextBox1, Button3, Button1, Button2 });
            CancelButton = Button2;
            Button1.Click += (object sender, EventArgs e) => Module2.txted = true;
            Button3.Click += Button3_Click;
        }

        // Selects the next occurrence of TextBox1's text after the current selection, then wraps.
        private void Button3_Click(object sender, EventArgs e)
        {
            if (TextBox1.Text == "") return;
            // InStr is 1-based. With a 3-character match selected at index 4, the search starts at
            // position 8, just past that match, so the same match is not found again; the 1-based
            // result is turned back into the 0-based index that Select takes.
            int i = Strings.InStr(Texttmp.SelectionStart + Texttmp.SelectionLength + 1, Texttmp.Text, TextBox1.Text, CompareMethod.Text);
            if (i == 0) i = Strings.InStr(Texttmp.Text, TextBox1.Text, CompareMethod.Text);
            if (i == 0) return;
            Texttmp.Select(i - 1, TextBox1.Text.Length);
            Texttmp.ScrollToCaret();
        }
    }
}
