using System;
using System.Windows.Forms;

namespace gsx
{
    // Settings: the folder that holds the profiles (Module2.pthgsx).
    public class Form2 : Form
    {
        public TextBox TextBox1 = new TextBox { Left = 10, Top = 30, Width = 360 };
        public Button Button1 = new Button { Text = "OK", Left = 214, Top = 64, DialogResult = DialogResult.OK };
        public Button Button2 = new Button { Text = "Cancel", Left = 295, Top = 64, DialogResult = DialogResult.Cancel };

        public Form2()
        {
            Text = "Settings";
            ClientSize = new System.Drawing.Size(380, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "Folder of the GSX profiles", Left = 10, Top = 10, AutoSize = true });
            Controls.AddRange(new Control[] { TextBox1, Button1, Button2 });
            AcceptButton = Button1;
            CancelButton = Button2;
            Shown += (object sender, EventArgs e) => TextBox1.Text = Module2.pthgsx;
            Button1.Click += (object sender, EventArgs e) => Module2.pthgsx = TextBox1.Text.Trim();
        }
    }
}
