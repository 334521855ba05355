/*
 * Checks that settings round-trip through dp.conf beside the executable and that closing the main
 * window saves what a new window reads. It also checks that F12 writes a PNG of each form, and
 * that help and the about box show the values the settings hold. The tests set static fields of
 * ApplicationSettings directly, so these values are shared by the whole test process. The first
 * test therefore restores the fields it changed and saves again in its finally block.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace dp.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EveryKeySaveWritesIsOneLoadReads()
        {
            ApplicationSettings.Initialize();
            // Takes each static string field that is not a const and whose name ends in neither
            // "Query" nor "Path"; consts are excluded because reflection cannot set them.
            FieldInfo[] fields = typeof(ApplicationSettings).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string) && !f.IsLiteral && !f.Name.EndsWith("Query") && !f.Name.EndsWith("Path")).ToArray();
            // Kept so the finally block can put every field back.
            object[] before = fields.Select(f => f.GetValue(null)).ToArray();
            try
            {
                // Each field gets a distinct marker beginning with "saved_".
                foreach (FieldInfo f in fields) f.SetValue(null, "saved_" + f.Name);
                ApplicationSettings.Save();
                // After this overwrite, a field that again starts with "saved_" can only have been
                // filled by Load from the file.
                foreach (FieldInfo f in fields) f.SetValue(null, "changed");
                Dialogs messages = new Dialogs();
                // A Dialogs with no steps closes and records any window, so Seen being empty means
                // Load showed no message.
                using (messages) ApplicationSettings.Load();
                Assert.Empty(messages.Seen);
                // Counts the attribute elements in the saved file. For example, if Save wrote 10
                // attributes but Load restored only 9 fields, 10 differs from 9 and the test
                // fails.
                string[] saved = System.Xml.Linq.XDocument.Load(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "dp.conf"))
                    .Descendants("attribute").Select(a => a.Value).ToArray();
                Assert.Equal(saved.Length, fields.Count(f => f.GetValue(null).ToString().StartsWith("saved_")));
            }
            finally
            {
                // Restores the old values and saves them, so later tests read the original
                // configuration.
                for (int i = 0; i < fields.Length; i++) fields[i].SetValue(null, before[i]);
                ApplicationSettings.Save();
            }
        }

        [Fact]
        public void ClosingSavesWhatTheNextStartReads()
        {
            AccessImportTests.UseEtl("id_plot");
            using (FormMain form = new FormMain())
            {
                form.Show();
                using (new Dialogs(Db.Login)) Dialogs.Click(form, "Připojit cílovou databázi...");
                // Set after connecting, so the value saved on closing is "dp.xml".
                ApplicationSettings.ETLConfigFileName = "dp.xml";
                // The quit item closes the form, and the second form below relies on that close
                // having saved the settings.
                Dialogs.Click(form, "Konec");
            }
            // The in-memory values are overwritten, so the second form can show the first form's
            // values only by reading them from dp.conf.
            ApplicationSettings.NpgDatabaseName = "DP";
            ApplicationSettings.ETLConfigFileName = "test_import.xml";
            using (FormMain form = new FormMain())
            {
                form.Show();
                // The status names dp_test, the database the first form connected to, not the DP
                // set just above.
                Assert.Contains("Nepřipojeno k databázi dp_test na serveru 127.0.0.1.", Dialogs.Find<StatusStrip>(form).Select(s => s.Items[0].Text));
                Assert.Equal("dp.xml", Path.GetFileName(TargetTests.Migration(form).Etl.FileName));
            }
        }

        [Fact]
        public void F12SavesEachWindowAsAPicture()
        {
            ApplicationSettings.Initialize();
            // Each form is built with the smallest arguments its constructor accepts.
            Form[] forms = { new FormMain(), new FormConnection(new Npg()), new FormNewConfig(), new FormLog(new ArrayList { "řádek" }), new FormAboutBox(), new FormImporting(), new FormSplashScreen() };
            foreach (Form form in forms)
            {
                // The picture is named after form.Name in the current folder; deleting it first
                // stops a leftover file from passing the size check.
                File.Delete(form.Name + ".png");
                form.Show();
                // OnKeyDown is protected, so it is invoked by reflection on the form itself.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.F12) });
                Assert.True(new FileInfo(form.Name + ".png").Length > 0, form.Name);
                // Each form is disposed before the next one is shown.
                form.Dispose();
            }
        }

        [Fact]
        public void HelpOpensTheChmBesideTheProgramAndAboutShowsTheApplication()
        {
            // The script registered below as MONO_HELP_VIEWER writes the arguments it is started
            // with into called, which tells the test which file help opened.
            string viewer = Path.Combine(Path.GetTempPath(), "dp_viewer.sh"), called = viewer + ".out";
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + called + "\n");
            // Removing the old output makes the polling wait for this run's call.
            File.Delete(called);
            // The script must be executable before it can be started.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            using (FormMain form = new FormMain())
            {
                form.Show();
                Dialogs.Click(form, "Zobrazit nápovědu...");
                // The viewer runs as a separate process, so the test polls up to 50 times at 100
                // ms, about five seconds.
                for (int i = 0; i < 50 && !File.Exists(called); i++) Thread.Sleep(100);
                // Trim drops the newline that echo adds.
                Assert.Equal(ApplicationSettings.HelpFilePath, File.ReadAllText(called).Trim());
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DPHelp.chm")));

                string[] about = null;
                // The about window's label texts are collected and the window is closed so the
                // click returns.
                using (new Dialogs(f => { about = Dialogs.Find<Label>(f).Select(l => l.Text).ToArray(); f.Close(); }))
                    Dialogs.Click(form, "O aplikaci...");
                Assert.Contains(ApplicationSettings.ApplicationName, about);
                Assert.Contains(ApplicationSettings.ApplicationVersion, about);
                Assert.Contains(ApplicationSettings.ReleaseDate, about);
                Assert.Contains(ApplicationSettings.ApplicationAuthor, about);
            }
        }
    }
}
