/*
 * Asks for an airport code and closes on OK only once the trimmed text has four characters,
 * leaving it upper-cased in Module2.tmpicao.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace gsx
{
    // New from ICAO: Module2.tmpicao is the 4-letter code typed, "" on Cancel.
    public class Form3 : InputForm
    {
        public Form3() : base("New from ICAO", "ICAO of the airport")
        {
            TextBox1.CharacterCasing = CharacterCasing.Upper;
            // Clearing OK's DialogResult stops that button from closing the dialog before the
            // length check runs.
            Button1.DialogResult = DialogResult.None;
            Shown += (object sender, EventArgs e) => TextBox1.Text = Module2.tmpicao;
            Button2.Click += (object sender, EventArgs e) => Module2.tmpicao = "";
            Button1.Click += Button1_Click;
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // Trim runs first, so ' LOW ' counts 3 and is refused, while ' loww ' passes and is
            // stored as LOWW.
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
