using System;
using System.Windows.Forms;

namespace gsx
{
    // New gate/parking: Module2._newgate is the section name typed, "" on Cancel.
    public class Form6 : Form
    {
        public TextBox TextBox1 = new TextBox { Left = 10, Top = 30, Width = 160 };
        public Button Button1 = new Button { Text = "OK", Left = 180, Top = 28, DialogResult = DialogResult.OK };
        public Button Button2 = new Button { Text = "Cancel", Left = 260, Top = 28, DialogResult = DialogResult.Cancel };

        public Form6()
        {
            Text = "New gate/parking";
            ClientSize = new System.Drawing.Size(345, 65);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "Name, e.g. gate 14", Left = 10, Top = 10, AutoSize = true });
            Controls.AddRange(new Control[] { TextBox1, Button1, Button2 });
            AcceptButton = Button1;
            CancelButton = Button2;
            Button1.Click += (object sender, EventArgs e) => Module2._newgate = TextBox1.Text.Trim();
        }
    }
}
