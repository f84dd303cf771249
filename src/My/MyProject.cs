/*
 * Hands out one instance per dialog type, making a new form on first use or once the last one has
 * been disposed, so a disposed form is never returned.
 */
using System.Windows.Forms;

namespace gsx.My
{
    // The default instances of the dialogs, made anew once disposed.
    internal static class MyProject
    {
        internal static class Forms
        {
            static gsx.Form2 f2;
            static gsx.Form3 f3;
            static gsx.Form4 f4;
            static gsx.Form6 f6;

            public static gsx.Form2 Form2 => get(ref f2);
            public static gsx.Form3 Form3 => get(ref f3);
            public static gsx.Form4 Form4 => get(ref f4);
            public static gsx.Form6 Form6 => get(ref f6);

            /// <summary>
            /// The ref parameter lets this one helper replace whichever backing field it is given.
            /// </summary>
            static T get<T>(ref T f) where T : Form, new()
            {
                if (f == null || f.IsDisposed) f = new T();
                return f;
            }
        }
    }
}
