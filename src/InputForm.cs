/*
 * Builds a fixed-size one-line prompt. The subclass constructors run after this one, so they can
 * hook TextBox1 and the buttons, which already exist by then.
 */
using System.Windows.Forms;

namespace gsx
{
    // The one-line input dialogs (Form2, Form3, Form6): a label, TextBox1, OK (Button1) and Cancel (Button2).
    public class InputForm : Form
    {
        public TextBox TextBox1 = new TextBox { Left = 10, Top = 30, Width = 250 };
        public Button Button1 = new Button { Text = "OK", Left = 270, Top = 28, DialogResult = DialogResult.OK };
        public Button Button2 = new Button { Text = "Cancel", Left = 350, Top = 28, DialogResult = DialogResult.Cancel };

        public InputForm(string title, string label)
        {
            Text = title;
            ClientSize = new System.Drawing.Size(435, 65);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = label, Left = 10, Top = 10, AutoSize = true });
            Controls.AddRange(new Control[] { TextBox1, Button1, Button2 });
            // Enter presses OK and Escape presses Cancel. Each closes the dialog through its
            // DialogResult unless a subclass clears it, as Form3 does for OK.
            AcceptButton = Button1;
            CancelButton = Button2;
        }
    }
}
