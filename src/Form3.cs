using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace gsx
{
    // New from ICAO: Module2.tmpicao is the 4-letter code typed, "" on Cancel.
    public class Form3 : Form
    {
        public TextBox TextBox1 = new TextBox { Left = 10, Top = 30, Width = 80, CharacterCasing = CharacterCasing.Upper, MaxLength = 4 };
        public Button Button1 = new Button { Text = "OK", Left = 100, Top = 28 };
        public Button Button2 = new Button { Text = "Cancel", Left = 180, Top = 28, DialogResult = DialogResult.Cancel };

        public Form3()
        {
            Text = "New from ICAO";
            ClientSize = new System.Drawing.Size(270, 65);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "ICAO of the airport", Left = 10, Top = 10, AutoSize = true });
            Controls.AddRange(new Control[] { TextBox1, Button1, Button2 });
            AcceptButton = Button1;
            CancelButton = Button2;
            Shown += (object sender, EventArgs e) => TextBox1.Text = Module2.tmpicao;
            Button2.Click += (object sender, EventArgs e) => Module2.tmpicao = "";
            Button1.Click += Button1_Click;
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            if (Strings.Len(Strings.Trim(TextBox1.Text)) != 4)
            {
                Interaction.MsgBox("Enter ICAO of airport");
                return;
            }
            Module2.tmpicao = Strings.UCase(Strings.Trim(TextBox1.Text));
            DialogResult = DialogResult.OK;
        }
    }
}
