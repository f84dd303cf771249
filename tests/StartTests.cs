/*
 * Checks that typing a profile folder into the settings dialog lists its profiles, and that
 * closing writes that folder first in the settings file.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace gsx.Tests
{
    public class StartTests
    {
        [Fact]
        public void Settings_point_the_profile_list_at_a_folder()
        {
            // Starts without a settings file.
            Form1 f = Ui.Start(settings: false);
            Assert.Empty(f.ListBox3.Items);
            Ui.Answer(() => f.SettingsToolStripMenuItem2.PerformClick(), Ui.Type(Ui.Dir));
            Assert.Equal(new[] { "EGLL-gsxmap.ini", "LOWW-gsxmap.ini" }, f.ListBox3.Items.Cast<string>().OrderBy(s => s));
            Ui.Answer(() => f.Close());
            Assert.StartsWith(Ui.Dir + "\r\n", File.ReadAllText(Module2.pthdat));
        }
    }
}
