/*
 * Drives FormETL, the ETL configuration editor, over a FormMain that has the test project open and
 * the target connected. The tests check both what its tree and grids show and what the migration's
 * ETLDefinition then holds or saves. WithEtl empties the database, writes the project and an ETL
 * file with tables plot and soil, opens FormETL, runs the test and closes the form. Controls are
 * found by name and menu items by their text, so those names are part of what the tests depend on.
 * The last test uses ETLDefinition alone, without any window.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace dp.Tests
{
    public class EtlTests
    {
        /// <summary>
        /// First throws InvalidOperationException when no control of type T has that name.
        /// </summary>
        private static T Get<T>(Control form, string name) where T : Control
        {
            return Dialogs.Find<T>(form).First(c => c.Name == name);
        }

        private static string[] Tree(FormETL form)
        {
            // Reads only top-level nodes, whose texts are the table names in configured order.
            return Get<TreeView>(form, "trwTargetTables").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>The target columns that the mapping grid shows.</summary>
        private static object[] Targets(FormETL form)
        {
            // Cells[1] holds the target column, and the grid's blank new row is skipped.
            return Get<DataGridView>(form, "viewColumnPairs").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[1].Value).ToArray();
        }

        private static void Choose(FormETL form, string table)
        {
            TreeView tree = Get<TreeView>(form, "trwTargetTables");
            // Setting SelectedNode loads that table into the form just as a click would, which
            // later tests rely on to refresh the grids.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => n.Text == table);
        }

        /// <summary>The main window with the Access project open, the target connected, and FormETL over it.</summary>
        private static void WithEtl(Action<FormMain, FormETL> test)
        {
            Db.Reset();
            AccessImportTests.MakeProject();
            AccessImportTests.UseEtl("id_plot");
            using (FormMain main = AccessImportTests.OpenBoth())
            using (FormETL form = new FormETL(TargetTests.Migration(main)))
            {
                form.Show();
                test(main, form);
                // Closing may ask about unsaved changes, and answering No there keeps the test
                // from saving the configuration.
                using (new Dialogs(Dialogs.Press("No"))) form.Close();
            }
        }

        [Fact]
        public void NewConfigurationIsWrittenAtOnceAndAnEmptyNameMakesNoFile()
        {
            WithEtl((main, form) =>
            {
                string file = Path.Combine(ApplicationSettings.ConfFolder, "novy.xml"), plain = Path.Combine(ApplicationSettings.ConfFolder, "conf");
                File.Delete(file);
                File.Delete(plain);
                // The first OK, with an empty name, must show a message and leave DialogResult at
                // None so the dialog stays open. Only then is a real name typed.
                string seen = null;
                Action<Form> name = f =>
                {
                    TextBox box = Dialogs.Find<TextBox>(f).Single();
                    box.Text = string.Empty;
                    seen = Dialogs.Message(() => Dialogs.Press("OK")(f));
                    if (f.DialogResult != DialogResult.None) return;
                    box.Text = "novy";
                    Dialogs.Press("OK")(f);
                };
                using (new Dialogs(name)) Dialogs.Click(form, "Nový konfigurační soubor");
                Assert.Equal("|Jméno nového souboru nemůže být prázdné.", seen);
                // The empty name must produce no file, so no file named conf may appear.
                Assert.False(File.Exists(plain));
                // The second OK writes novy.xml at once, without a separate save. The status bar
                // shows its full path, and the new configuration has no tables.
                Assert.True(File.Exists(file));
                Assert.Equal(file, Dialogs.Find<StatusStrip>(form).Single().Items[0].Text);
                Assert.Empty(Tree(form));
            });
        }

        [Fact]
        public void OpenSaveAndTheQuestionOnClose()
        {
            WithEtl((main, form) =>
            {
                string other = Path.Combine(ApplicationSettings.ConfFolder, "other.xml");
                ETLDefinition etl = new ETLDefinition(other);
                etl.AddTable("nfi_data", "plot", "SELECT id_plot FROM plot", true, 0, 0);
                etl.SaveToFile();
                // Opening a file also makes it the current ETL file in ApplicationSettings.
                using (new Dialogs(Dialogs.File(other))) Dialogs.Click(form, "Otevřít konfigurační soubor");
                Assert.Equal(new[] { "plot" }, Tree(form));
                Assert.Equal("other.xml", ApplicationSettings.ETLConfigFileName);

                // plot, the only table, is removed, and saving writes the now empty table list to
                // other.xml.
                Dialogs.Click(form, "Odebrat tabulku z konfiguračního souboru");
                Dialogs.Click(form, "Uložit konfigurační soubor");
                Assert.Empty(Reload(other).GetTableList());

                // A change made directly on the definition still counts as unsaved, so closing
                // asks. Answering No leaves the in-memory definition without that table.
                TargetTests.Migration(main).Etl.AddTable("nfi_data", "soil", string.Empty, false, 0, 0);
                Dialogs question = new Dialogs(Dialogs.Press("No"));
                using (question) form.Close();
                Assert.StartsWith("|Konfigurační soubor byl změněn a nebyl uložen.", question.Seen.Single());
                Assert.Empty(TargetTests.Migration(main).Etl.GetTableList());
            });
        }

        /// <summary>
        /// Reads the saved file into a new definition, so assertions see what was written to disk,
        /// not what is held in memory.
        /// </summary>
        private static ETLDefinition Reload(string path)
        {
            ETLDefinition etl = new ETLDefinition(path);
            etl.LoadFromFile();
            return etl;
        }

        [Fact]
        public void TablesAreAddedDeletedAndMoved()
        {
            WithEtl((main, form) =>
            {
                ETLDefinition etl = TargetTests.Migration(main).Etl;
                Choose(form, "soil");
                Dialogs.Click(form, "Odebrat tabulku z konfiguračního souboru");
                Assert.False(etl.ContainsTable("soil"));

                string[] offered = null;
                // With soil removed, the add dialog offers only the target table that is not
                // configured, here soil.
                Action<Form> pick = f => { offered = Dialogs.Find<TreeView>(f).Single().Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); Dialogs.Press("Přidat")(f); };
                using (new Dialogs(pick)) Dialogs.Click(form, "Přidat tabulku do konfiguračního souboru");
                Assert.Equal(new[] { "soil" }, offered);
                // The added table gets one pair per column of the target table, each with the
                // source not defined.
                Assert.Equal(new[] { "id_plot=not defined", "sond_photo=not defined" }, etl.GetColumnPairs("soil").Select(p => p.Key + "=" + p.Value));
                Assert.Equal(new[] { "id_plot", "sond_photo" }, Targets(form));
                Assert.Equal(new[] { "plot", "soil" }, Tree(form));

                // soil starts last, so the first move up puts it on top, and the second move finds
                // it already first and changes nothing.
                Dialogs.Click(form, "Posunout tabulku v pořadí nahoru");
                Dialogs.Click(form, "Posunout tabulku v pořadí nahoru");
                Assert.Equal(new[] { "soil", "plot" }, Tree(form));
                Assert.Equal(new[] { "soil", "plot" }, etl.GetTableList().Cast<string>());
                Choose(form, "plot");
                // plot is already last, so moving it down changes nothing. Moving soil down then
                // swaps the two, and the selection stays on soil.
                Dialogs.Click(form, "Posunout tabulku v pořadí dolů");
                Assert.Equal(new[] { "soil", "plot" }, Tree(form));
                Choose(form, "soil");
                Dialogs.Click(form, "Posunout tabulku v pořadí dolů");
                Assert.Equal(new[] { "plot", "soil" }, etl.GetTableList().Cast<string>());
                Assert.Equal("soil", Get<TreeView>(form, "trwTargetTables").SelectedNode.Text);
            });
        }

        [Fact]
        public void SourceSqlIsTestedUsedAndPreviewed()
        {
            WithEtl((main, form) =>
            {
                ETLDefinition etl = TargetTests.Migration(main).Etl;
                Choose(form, "soil");
                TextBox sql = Get<TextBox>(form, "txtSourceSql");
                sql.Text = "SELECT nonsense FROM nowhere";
                // btnTest runs the query against the open project. A bad query gives an error
                // message, while a good one fills viewSourceData with its result: two rows, one
                // per probe.
                Assert.StartsWith("|Zadaný výběrový dotaz je chybný!", Dialogs.Message(Get<Button>(form, "btnTest").PerformClick));

                sql.Text = "SELECT id_plot, photo FROM soil_probe";
                Assert.Equal("|Zadaný výběrový dotaz je v pořádku.", Dialogs.Message(Get<Button>(form, "btnTest").PerformClick));
                DataTable preview = (DataTable)Get<DataGridView>(form, "viewSourceData").DataSource;
                Assert.Equal(new[] { "id_plot", "photo" }, preview.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(2, preview.Rows.Count);

                // btnUse stores both the query text and the import checkbox, so unchecking it
                // takes soil out of the import.
                Get<CheckBox>(form, "checkTableSelect").Checked = false;
                Get<Button>(form, "btnUse").PerformClick();
                Assert.Equal(sql.Text, etl.GetSourceSql("soil"));
                Assert.False(etl.GetTableImportInfo("soil"));
            });
        }

        [Fact]
        public void ColumnPairsOfferTheQueryColumnsAndComeBack()
        {
            WithEtl((main, form) =>
            {
                ETLDefinition etl = TargetTests.Migration(main).Etl;
                Choose(form, "soil");
                TabControl tabs = Get<TabControl>(form, "TabMain");
                tabs.SelectedTab = tabs.TabPages["tabColumnPairs"];
                DataGridView pairs = Get<DataGridView>(form, "viewColumnPairs");
                // The source column offers the query's columns in order, followed by not defined.
                Assert.Equal(new[] { "id_plot", "photo", "not defined" }, ((DataGridViewComboBoxColumn)pairs.Columns[2]).Items.Cast<string>());
                pairs.Rows[0].Cells[2].Value = "not defined";
                pairs.Rows[1].Cells[2].Value = "photo";
                // Editing the grid alone does not mark the definition changed. Only btnUseMapping
                // writes the pairs back.
                Assert.False(etl.Changed);
                Get<Button>(form, "btnUseMapping").PerformClick();
                Assert.True(etl.Changed);
                Assert.Equal(new[] { "id_plot=not defined", "sond_photo=photo" }, etl.GetColumnPairs("soil").Select(p => p.Key + "=" + p.Value));
                // Choosing another table and then soil again reloads the grid from the definition,
                // so it shows the stored sources.
                Choose(form, "plot");
                Choose(form, "soil");
                Assert.Equal(new[] { "not defined", "photo" }, pairs.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));

                // A round trip through the file keeps the import list, the query and the pairs.
                etl.SaveToFile();
                ETLDefinition again = Reload(etl.FileName);
                Assert.Equal(new[] { "plot", "soil" }, again.GetTablesForImport().Cast<string>());
                Assert.Equal(etl.GetSourceSql("soil"), again.GetSourceSql("soil"));
                Assert.Equal(new[] { "id_plot=not defined", "sond_photo=photo" }, again.GetColumnPairs("soil").Select(p => p.Key + "=" + p.Value));
            });
        }

        [Fact]
        public void AnUnreadableFileIsReportedAndWhatIsAddedAfterIsSaved()
        {
            WithEtl((main, form) =>
            {
                string broken = Path.Combine(ApplicationSettings.ConfFolder, "broken.xml");
                File.WriteAllText(broken, "<etl><tables>");
                // The file dialog is followed by one error message.
                Dialogs open = new Dialogs(Dialogs.File(broken), Dialogs.Press("OK"));
                using (open) Dialogs.Click(form, "Otevřít konfigurační soubor");
                Assert.Equal(2, open.Seen.Count);
                // After the failed open, the definition points at broken.xml and holds no tables,
                // so the save writes only soil there as readable XML.
                TargetTests.Migration(main).Etl.AddTable("nfi_data", "soil", string.Empty, false, 0, 0);
                Dialogs.Click(form, "Uložit konfigurační soubor");
                Assert.Equal(new[] { "soil" }, Reload(broken).GetTableList().Cast<string>());
            });
        }

        [Fact]
        public void ATableNamedWithCapitalsAndSpacesGetsItsColumns()
        {
            // Quoted identifiers keep their capitals and spaces, so the column lookup has to use
            // the name exactly as stored.
            Db.Exec("DROP TABLE IF EXISTS nfi_data.\"Plot Notes\"; CREATE TABLE nfi_data.\"Plot Notes\" (\"Id\" integer, note text)");
            try
            {
                WithEtl((main, form) =>
                {
                    // Only Plot Notes is unconfigured, so it is the table added. Single confirms
                    // that no error box followed the dialog.
                    Dialogs add = new Dialogs(Dialogs.Press("Přidat"));
                    using (add) Dialogs.Click(form, "Přidat tabulku do konfiguračního souboru");
                    Assert.Single(add.Seen);
                    Assert.Equal(new[] { "Id", "note" }, Targets(form));
                });
            }
            finally
            {
                // The table is dropped even if the test fails, because the add dialog in
                // TablesAreAddedDeletedAndMoved expects to offer only soil.
                Db.Exec("DROP TABLE nfi_data.\"Plot Notes\"");
            }
        }

        [Fact]
        public void WithoutAnAccessProjectTheConfigurationSaysSo()
        {
            using (FormMain form = new FormMain())
            {
                form.Show();
                // Without an open project, FormETL is not shown and only this message appears.
                Assert.StartsWith("|Pro nastavení zdroje dat a mapování sloupců", Dialogs.Message(() => Dialogs.Click(form, "Konfigurace přenosu dat...")));
            }
        }

        [Fact]
        public void ImportRulesOrderTablesAndFormatValues()
        {
            ETLDefinition etl = new ETLDefinition(Path.Combine(Path.GetTempPath(), "dp_rules.xml"));
            // GetTablesForImport leaves out tables not marked for import and sorts by the last
            // argument as a number. a (0), b (9) and c (10) come out in that order, whereas
            // sorting as text would put 10 before 9.
            etl.AddTable("nfi_data", "b", "SELECT 1", true, 0, 9);
            etl.AddTable("nfi_data", "c", "SELECT 1", true, 0, 10);
            etl.AddTable("nfi_data", "skipped", "SELECT 1", false, 0, 0);
            etl.AddTable("nfi_data", "a", "SELECT 1", true, 0, 0);
            etl.AddColumnPair("nfi_data", "a", "x", "n", "n");
            etl.AddColumnPair("nfi_data", "a", "x", "t", "t");
            etl.AddColumnPair("nfi_data", "a", "x", "e", "e");
            etl.AddColumnPair("nfi_data", "a", "x", "u", "not defined");
            Assert.Equal(new[] { "a", "b", "c" }, etl.GetTablesForImport().Cast<string>());
            // Lists each pair's fourth argument, the target column, with a space before each and
            // commas between, inside parentheses. The unmapped u is listed as well, and a table
            // with no pairs gives ().
            Assert.Equal("( n, t, e, u)", etl.GetTargetColumnString("a"));
            Assert.Equal("()", etl.GetTargetColumnString("b"));

            DataTable source = new DataTable();
            foreach (string c in new[] { "n", "t", "e" }) source.Columns.Add(c);
            source.Rows.Add("1,5", "O'Brien", "  ");
            // Values follow the pairs in the same order. The comma in 1,5 becomes a point, the
            // quote in O'Brien is doubled, and both blank text and a not defined source give null.
            // Every other value is put in single quotes.
            Assert.Equal("( '1.5', 'O''Brien', null, null)", etl.GetSourceValuesString(source.Rows[0], "a", null, null, null));
            Assert.Equal("()", etl.GetSourceValuesString(source.Rows[0], "b", null, null, null));
        }
    }
}
