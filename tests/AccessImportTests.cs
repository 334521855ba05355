/*
 * Drives FormMain through its menu to check importing plots from an Access project into the
 * PostgreSQL test database. Each import test empties the target, writes a two-table project file,
 * writes an ETL file and makes it current, and then connects, opens and checks all plots through
 * OpenBoth. The other test classes reuse these helpers. Dialogs is given the answers for the
 * windows that a menu click opens. Import adds a last answer that reads the log window, so each
 * test lists only the questions that come before the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace dp.Tests
{
    public class AccessImportTests
    {
        /// <summary>
        /// Every test writes the same temporary path, and Db.Project deletes the file first, so
        /// each MakeProject starts from a new file.
        /// </summary>
        private static readonly string Mdb = Path.Combine(Path.GetTempPath(), "dp_project.mdb");

        /// <summary>An ETL file for nfi_data.plot and nfi_data.soil, made the current one in dp.conf.</summary>
        internal static void UseEtl(string soilSource)
        {
            // The ETL file is written into the conf folder, which may not exist yet.
            Directory.CreateDirectory(ApplicationSettings.ConfFolder);
            ETLDefinition etl = new ETLDefinition(Path.Combine(ApplicationSettings.ConfFolder, "test_import.xml"));
            etl.AddTable("nfi_data", "plot", "SELECT id_plot, pname FROM plot", true, 0, 0);
            etl.AddColumnPair("nfi_data", "plot", "id", "id_plot", "id_plot");
            etl.AddColumnPair("nfi_data", "plot", "name", "pname", "pname");
            etl.AddTable("nfi_data", "soil", "SELECT id_plot, photo FROM soil_probe", true, 0, 1);
            // soilSource lets a test name a column that the soil query lacks, as no_such_column
            // does, so the soil insert fails.
            etl.AddColumnPair("nfi_data", "soil", "id", "id_plot", soilSource);
            // The first test expects sond_photo, which has no source, to end up NULL in every soil
            // row.
            etl.AddColumnPair("nfi_data", "soil", "photo", "sond_photo", "not defined");
            etl.SaveToFile();
            // Save runs after the path is set, so the stored settings name this ETL file.
            ApplicationSettings.ETLConfigFilePath = etl.FileName;
            ApplicationSettings.Save();
        }

        internal static void MakeProject()
        {
            // Two plots, 1 Borovice and 2 Smrk, each with one soil probe, so importing both
            // inserts one plot row and one soil row per plot.
            Db.Project(Mdb,
                "CREATE TABLE plot (id_plot INTEGER, pname TEXT)",
                "INSERT INTO plot VALUES (1, 'Borovice'), (2, 'Smrk')",
                "CREATE TABLE soil_probe (id_plot INTEGER, photo TEXT)",
                "INSERT INTO soil_probe VALUES (1, 'a'), (2, 'b')");
        }

        /// <summary>Connects the target (F3), opens the project (Ctrl+O) and checks all plots.</summary>
        internal static FormMain OpenBoth()
        {
            FormMain form = new FormMain();
            form.Show();
            // Each using block limits its answers to one menu click. Db.Login fills the connection
            // dialog, and Dialogs.File answers the file dialog with the project path.
            using (new Dialogs(Db.Login)) Dialogs.Click(form, "Připojit cílovou databázi...");
            using (new Dialogs(Dialogs.File(Mdb))) Dialogs.Click(form, "Otevřít zdroj dat...");
            Dialogs.Click(form, "Vybrat všechny plochy");
            return form;
        }

        internal static string[] States(FormMain form, string grid)
        {
            DataGridView view = Dialogs.Find<DataGridView>(form).First(v => v.Name == grid);
            // Each row becomes p_id:state, for example 1:nová for a plot not yet imported, so the
            // grid needs columns named p_id and state.
            return view.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["p_id"].Value + ":" + r.Cells["state"].Value).ToArray();
        }

        /// <summary>Presses F5's menu item, answers the questions in order and returns the log; seen gets every window's text.</summary>
        private static string Import(FormMain form, List<string> seen, params Action<Form>[] questions)
        {
            string log = null;
            // The log window is expected after all the questions. Its first TextBox is read and
            // the window closed, so log stays null if no log window appears.
            Action<Form> readLog = f => { log = Dialogs.Find<TextBox>(f).First().Text; f.Close(); };
            Dialogs dialogs = new Dialogs(questions.Concat(new[] { readLog }).ToArray());
            using (dialogs) Dialogs.Click(form, "Importovat plochy do databáze");
            // Seen is read after the using block has ended, so it holds the text of every window
            // the click opened.
            if (seen != null) seen.AddRange(dialogs.Seen);
            return log;
        }

        [Fact]
        public void CheckedPlotsGoIntoTheTargetAndTheLogListsThem()
        {
            Db.Reset();
            MakeProject();
            UseEtl("id_plot");
            using (FormMain form = OpenBoth())
            {
                Assert.Equal(new[] { "1:nová", "2:nová" }, States(form, "viewSourcePlotList"));
                // No answers are given, because the target holds no plots after Reset and so no
                // question comes.
                string log = Import(form, null);
                Assert.Contains("Tabulka plot vloženo: 1 řádků.", log);
                Assert.Contains("Tabulka soil vloženo: 1 řádků.", log);
                Assert.Equal("1 Borovice,2 Smrk", Db.Scalar("SELECT string_agg(id_plot || ' ' || pname, ',' ORDER BY id_plot) FROM nfi_data.plot"));
                Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM nfi_data.soil WHERE sond_photo IS NULL"));
                // The source grid shows the new state of each plot after the import.
                Assert.Equal(new[] { "1:importovaná", "2:importovaná" }, States(form, "viewSourcePlotList"));
                // The target list then shows both imported plots.
                Assert.Equal(2, Dialogs.Find<DataGridView>(form).First(v => v.Name == "viewTargetPlotList").Rows.Count);
            }
        }

        [Fact]
        public void APlotTheTargetHoldsStaysWhenTheAnswerIsNo()
        {
            Db.Reset();
            // Plot 1 already exists in the target, so the import asks about it. Answering No keeps
            // the name stará, while plot 2 is still inserted.
            Db.Exec("INSERT INTO nfi_data.plot VALUES (1, 'stará')");
            MakeProject();
            UseEtl("id_plot");
            using (FormMain form = OpenBoth())
            {
                List<string> seen = new List<string>();
                Import(form, seen, Dialogs.Press("No"));
                Assert.Contains("plochu 1 obsahuje", seen[0]);
                Assert.Equal("1 stará,2 Smrk", Db.Scalar("SELECT string_agg(id_plot || ' ' || pname, ',' ORDER BY id_plot) FROM nfi_data.plot"));
            }
        }

        [Fact]
        public void AFailingInsertRollsBackThatPlot()
        {
            Db.Reset();
            MakeProject();
            // The soil query fails for each plot. The zero count shows that each plot row, which
            // is inserted first because plot has order 0, is rolled back together with its failed
            // soil insert.
            UseEtl("no_such_column");
            using (FormMain form = OpenBoth())
            {
                string log = Import(form, null);
                Assert.Contains("Import ploch do datábáze nebyl proveden.", log);
                Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM nfi_data.plot"));
            }
        }

        [Fact]
        public void ATargetThatDoesNotOpenIsReportedInTheLog()
        {
            Db.Reset();
            MakeProject();
            UseEtl("id_plot");
            using (FormMain form = OpenBoth())
            {
                // The server went away after the login.
                TargetTests.Migration(form).PgTarget.Postgres.Connection = new Npgsql.NpgsqlConnection("Server=127.0.0.1;Port=1;User Id=postgres;Database=dp_test");
                List<string> seen = new List<string>();
                // The error box comes first and is answered with OK, and the log follows it.
                string log = Import(form, seen, Dialogs.Press("OK"));
                Assert.StartsWith("Nelze načíst seznam ploch", seen[0]);
                Assert.Contains("Import ploch do datábáze nebyl proveden.", log);
            }
        }

        [Fact]
        public void AFileWithoutAPlotTableShowsTheErrorAndNoPlots()
        {
            // This project has no table plot. The second window, after the file dialog, carries
            // the driver's own message.
            string other = Db.Project(Path.Combine(Path.GetTempPath(), "dp_other.mdb"), "CREATE TABLE notes (text TEXT)");
            using (FormMain form = new FormMain())
            {
                form.Show();
                Dialogs open = new Dialogs(Dialogs.File(other), Dialogs.Press("OK"));
                using (open) Dialogs.Click(form, "Otevřít zdroj dat...");
                Assert.Contains("no such table: plot", open.Seen[1]);
                // The grid gets no data source at all rather than an empty one.
                Assert.Null(Dialogs.Find<DataGridView>(form).First(v => v.Name == "viewSourcePlotList").DataSource);
            }
        }

        [Fact]
        public void ImportWithoutSourceOrTargetSaysWhatIsMissing()
        {
            // Nothing reaches the target, so Reset is not needed.
            MakeProject();
            using (FormMain form = new FormMain())
            {
                form.Show();
                // Only the prefix up to and including the | separator is checked. The second check
                // runs with a project open, so its message concerns the target.
                Assert.StartsWith("Není otevřen žádný projekt venkovního měření.|", Dialogs.Message(() => Dialogs.Click(form, "Importovat plochy do databáze")));
                using (new Dialogs(Dialogs.File(Mdb))) Dialogs.Click(form, "Otevřít zdroj dat...");
                Assert.StartsWith("Aplikace není připojena k cílové databázi.|", Dialogs.Message(() => Dialogs.Click(form, "Importovat plochy do databáze")));
            }
        }
    }
}
