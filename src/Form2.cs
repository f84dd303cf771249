using System;

namespace gsx
{
    // Settings: the folder that holds the profiles (Module2.pthgsx).
    public class Form2 : InputForm
    {
        public Form2() : base("Settings", "Folder of the GSX profiles")
        {
            Shown += (object sender, EventArgs e) => TextBox1.Text = Module2.pthgsx;
            Button1.Click += (object sender, EventArgs e) => Module2.pthgsx = TextBox1.Text.Trim();
        }
    }
}
