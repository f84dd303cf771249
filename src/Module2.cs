/*
 * Holds program-wide state and helpers. The paths default to files beside the executable, and the
 * static strings and flags pass values between the dialogs and the main form. Text files are read
 * and written whole.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace gsx
{
    public static class Module2
    {
        public static string dat = "", tmpicao = "", _newgate = "", curdir = "";
        public static string pthgsx = Path.Combine(Application.StartupPath, "profiles");
        public static string pthlg = Path.Combine(Application.StartupPath, "errlog.txt");
        public static string pthdat = Path.Combine(Application.StartupPath, "gsxmap.dat");
        public static string curvers = Application.ProductVersion;
        public static int tabs;
        public static bool draw_route, arrow, cros, ed, txted;
        public static int[] msg = new int[12];

        public static string loadtext(string path)
        {
            // A missing file reads as an empty string instead of throwing.
            if (!File.Exists(path)) return "";
            return File.ReadAllText(path);
        }

        public static void savetext(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Comma and dot decimals both parse: ' 3,5 ' gives 3.5. Text that fails to parse gives 0,
        /// the value TryParse leaves in d.
        /// </summary>
        public static double dec_(string s)
        {
            double d;
            double.TryParse(nocoms(Strings.Trim(s)), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            return d;
        }

        public static string nocoms(string s)
        {
            // Every comma is replaced, so '1,234.5' becomes '1.234.5', which dec_ then turns into
            // 0.
            return Strings.Replace(s, ",", ".");
        }

        public static void hon()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void hof()
        {
            Cursor.Current = Cursors.Default;
        }
    }
}
