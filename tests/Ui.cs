using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace gsx.Tests
{
    // Drives the main window in this process. Message boxes and dialogs are modal, so a timer answers
    // them in order: a DialogResult for a message box, an Action<Form> for any other dialog.
    static class Ui
    {
        public static string Dir, Tmp;

        // The code reads system\ beside the running exe, which under the test host is the host's folder.
        static Ui()
        {
            string sys = Path.Combine(Application.StartupPath, "system");
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system"), "*", SearchOption.AllDirectories))
            {
                string to = sys + f.Substring(f.LastIndexOf(Path.DirectorySeparatorChar + "system") + 7);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to, true);
            }
        }

        public static Form1 Start(bool settings = true)
        {
            Tmp = Path.Combine(Path.GetTempPath(), "gsxtest" + Guid.NewGuid().ToString("N"));
            Dir = Path.Combine(Tmp, "profiles");
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(Path.Combine(Root, "stubs", "profiles")))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            Module2.pthdat = Path.Combine(Tmp, "gsxmap.dat");
            Module2.pthlg = Path.Combine(Tmp, "errlog.txt");
            Module2.msg = new int[12];
            Module2.pthgsx = settings ? Dir : Path.Combine(Tmp, "nowhere");
            Module2.dat = "";
            Module2.arrow = Module2.cros = Module2.draw_route = Module2.ed = Module2.txted = false;
            if (settings)
                File.WriteAllText(Module2.pthdat, Dir + "\r\n" + Dir + "\r\n1\r\n" + string.Concat(Enumerable.Repeat("\r\n", 9)) + "1,1,1,1,1,1,1,1,1,1,1,1\r\n");
            foreach (Form d in new Form[] { My.MyProject.Forms.Form2, My.MyProject.Forms.Form3, My.MyProject.Forms.Form4, My.MyProject.Forms.Form6 })
                d.Dispose();
            var main = new Form1();
            Answer(() => main.Show());
            return main;
        }

        public static string Root
        {
            get
            {
                string d = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(d, "stubs"))) d = Path.GetDirectoryName(d);
                return d;
            }
        }

        // Opens the sample profile by clicking it in the profile list, and picks a slot when one is named.
        public static Form1 Open(string slot = null, string file = "EGLL-gsxmap.ini")
        {
            Form1 f = Start();
            f.ListBox3.SelectedIndex = f.ListBox3.Items.IndexOf(file);
            f.list3_down();
            if (slot != null) Assert.True(f.find_gate(slot));
            return f;
        }

        // Runs act; returns the text of every message box shown meanwhile.
        public static List<string> Answer(Action act, params object[] answers)
        {
            var texts = new List<string>();
            var left = new Queue<object>(answers);
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                if (busy) return;
                // Only the topmost dialog is answered: the last one opened.
                Form fm = Application.OpenForms.Cast<Form>().LastOrDefault(o => !(o is Form1) && o.Visible && o.Modal);
                if (fm == null) return;
                object a = left.Count > 0 ? left.Dequeue() : DialogResult.OK;
                if (fm.GetType().Name == "MessageBoxForm")
                {
                    texts.Add((string)fm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm));
                    fm.DialogResult = a is DialogResult r ? r : DialogResult.OK;
                }
                else if (a is Action<Form> act2) act2(fm);
                else fm.DialogResult = DialogResult.Cancel;
            };
            t.Start();
            try { act(); }
            finally { t.Stop(); t.Dispose(); }
            Application.DoEvents();
            return texts;
        }

        // A dialog answer: fills the dialog's box and presses its button.
        public static Action<Form> Type(string text, string button = "OK")
        {
            return fm =>
            {
                fm.Controls.OfType<TextBox>().First().Text = text;
                Button b = fm.Controls.OfType<Button>().First(c => c.Text == button);
                Post(fm, () => b.PerformClick());
            };
        }

        // A file dialog answer: the file name chosen.
        public static Action<Form> File_(FileDialog d, string path)
        {
            return fm =>
            {
                Field<ComboBox>(d, "fileNameComboBox").Text = path;
                Post(fm, () => Field<Button>(d, "openSaveButton").PerformClick());
            };
        }

        static bool busy;

        // The dialog's button is pressed once the timer's tick is over; until then the timer waits.
        static void Post(Form fm, Action a)
        {
            busy = true;
            fm.BeginInvoke(new Action(() => { busy = false; a(); }));
        }

        static T Field<T>(object o, string name)
        {
            return (T)typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Raises one of a control's events, e.g. On(c, "OnMouseUp", args).
        public static void On(Control c, string name, EventArgs e)
        {
            c.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        // The MouseUp handlers alone: a button's own OnMouseUp holds the pointer, which keeps a message box waiting.
        public static void MouseUp(Control c)
        {
            object key = typeof(Control).GetField("MouseUpEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var list = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
            list[key].DynamicInvoke(c, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        // A left click on the map at a position.
        public static void Click(Form1 f, GMap.NET.PointLatLng p)
        {
            GMap.NET.GPoint q = f.GMapControl1.FromLatLngToLocal(p);
            On(f.GMapControl1, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, (int)q.X, (int)q.Y, 0));
        }
    }
}
