/*
 * Simulates a first start: dp.conf is deleted and the server, database and ETL file are reset to
 * default values. The main window must then show both status texts, and afterwards dp.conf,
 * conf/dp.xml and the data folder must exist beside the executable.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace dp.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsBothStatusTextsAndWritesItsFiles()
        {
            string folder = Path.GetDirectoryName(Application.ExecutablePath);
            File.Delete(Path.Combine(folder, "dp.conf"));
            // A first start: the defaults, whatever earlier tests in this process set.
            ApplicationSettings.NpgServerIP = "127.0.0.1";
            ApplicationSettings.NpgDatabaseName = "DP";
            ApplicationSettings.ETLConfigFileName = "dp.xml";
            using (FormMain form = new FormMain())
            {
                form.Show();
                // Pending messages are processed so status texts set after Show are in place.
                Application.DoEvents();
                string[] status = Dialogs.Find<StatusStrip>(form).SelectMany(s => s.Items.Cast<ToolStripItem>()).Select(i => i.Text).ToArray();
                Assert.Contains("Není otevřen žádný projekt venkovního měření.", status);
                Assert.Contains("Nepřipojeno k databázi DP na serveru 127.0.0.1.", status);
            }
            Assert.True(File.Exists(Path.Combine(folder, "dp.conf")));
            Assert.True(File.Exists(Path.Combine(folder, "conf", "dp.xml")));
            Assert.True(Directory.Exists(Path.Combine(folder, "data")));
        }
    }
}
