using System;

namespace gsx
{
    // New gate/parking: Module2._newgate is the section name typed, "" on Cancel.
    public class Form6 : InputForm
    {
        public Form6() : base("New gate/parking", "Name, e.g. gate 14")
        {
            Button1.Click += (object sender, EventArgs e) => Module2._newgate = TextBox1.Text.Trim();
        }
    }
}
