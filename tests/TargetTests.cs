/*
 * Tests the target-database side of the main window and of the photo window: listing, refreshing,
 * viewing and deleting plots. It also covers the message each job shows with no target connected,
 * and soil-probe photos stored as PostgreSQL large objects. Connected opens a main window and
 * answers its login. Migration reads the form's private _migration field, so FormPlotPhoto can
 * reuse the same connection. Grid, Select and Click find a grid by name, select a row by p_id and
 * raise a click through reflection. Each database test starts with Db.Reset and inserts its own
 * rows.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace dp.Tests
{
    public class TargetTests
    {
        /// <summary>
        /// The caller owns the returned form and must dispose it; every caller here uses a using
        /// block.
        /// </summary>
        private static FormMain Connected()
        {
            FormMain form = new FormMain();
            form.Show();
            using (new Dialogs(Db.Login)) Dialogs.Click(form, "Připojit cílovou databázi...");
            return form;
        }

        internal static DataMigration Migration(FormMain form)
        {
            // Relies on the private field name _migration; renaming that field breaks every test
            // that calls this helper.
            return (DataMigration)typeof(FormMain).GetField("_migration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static DataGridView Grid(Control form, string name)
        {
            // Searches nested controls; First throws when no grid has that name.
            return Dialogs.Find<DataGridView>(form).First(v => v.Name == name);
        }

        internal static void Select(DataGridView view, string pid)
        {
            // Clearing first leaves only the chosen row selected; a null pid leaves nothing
            // selected, which the "nothing selected" messages need.
            view.ClearSelection();
            // Cell values are compared through ToString, so a numeric id matches "2"; First throws
            // when no row has that id.
            if (pid != null) view.Rows.Cast<DataGridViewRow>().First(r => r.Cells["p_id"].Value.ToString() == pid).Selected = true;
        }

        /// <summary>A click on the photo list, which shows the selected row's stored photo.</summary>
        private static void Click(DataGridView list)
        {
            // OnClick is protected, so it is invoked by reflection to act like a user click.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
        }

        private static string Seen(Form form, string item)
        {
            // Returns the single message as "caption|text" after answering it with OK.
            return Dialogs.Message(() => Dialogs.Click(form, item));
        }

        [Fact]
        public void ConnectListsTheTargetPlotsAndRefreshShowsNewOnes()
        {
            Db.Reset();
            Db.Exec("INSERT INTO nfi_data.plot VALUES (1, 'Borovice'), (2, 'Smrk')");
            using (FormMain form = Connected())
            {
                DataGridView view = Grid(form, "viewTargetPlotList");
                Assert.Equal(2, view.Rows.Count);
                // After connecting, the stored password setting must be empty.
                Assert.Equal(string.Empty, ApplicationSettings.NpgPsw);
                Assert.Equal(ApplicationSettings.PgTargetColPidDescription, view.Columns["p_id"].HeaderText);
                // A plot inserted after connecting must appear only after the list is refreshed,
                // as the third row.
                Db.Exec("INSERT INTO nfi_data.plot VALUES (3, 'Buk')");
                Dialogs.Click(form, "Načíst seznam ploch cílové databáze");
                Assert.Equal("Buk", view.Rows[2].Cells["p_name"].Value);
            }
        }

        [Fact]
        public void ShowDataOpensTheSelectedPlotsRowsOfEachTable()
        {
            Db.Reset();
            Db.Exec("INSERT INTO nfi_data.plot VALUES (1, 'Borovice'), (2, 'Smrk'); INSERT INTO nfi_data.soil VALUES (1, NULL), (2, NULL)");
            using (FormMain form = Connected())
            {
                DataGridView targets = Grid(form, "viewTargetPlotList");
                Select(targets, "2");
                string[] shown = null;
                // The step runs inside the data window and records what it shows on opening. It
                // then switches to the plot table and plot 1 and records the rows again.
                Action<Form> look = f =>
                {
                    TreeView tables = Dialogs.Find<TreeView>(f).Single();
                    ComboBox plots = Dialogs.Find<ComboBox>(f).Single();
                    DataGridView rows = Grid(f, "viewInventoryPlotData");
                    // Cells of a row are joined with "/" and rows with spaces, so plot 2 gives
                    // "2/Smrk".
                    Func<string> row = () => string.Join(" ", ((System.Data.DataTable)rows.DataSource).Rows.Cast<System.Data.DataRow>().Select(r => string.Join("/", r.ItemArray)));
                    string first = tables.SelectedNode.Text + ":" + plots.Text + ":" + row();
                    tables.SelectedNode = tables.Nodes.Cast<TreeNode>().First(n => n.Text == "plot");
                    plots.SelectedItem = "1";
                    // shown holds the table names, the opening state "table:plot:rows", and the
                    // rows after switching to plot 1.
                    shown = new[] { string.Join(",", tables.Nodes.Cast<TreeNode>().Select(n => n.Text)), first, row() };
                    f.Close();
                };
                using (new Dialogs(look)) Dialogs.Click(form, "Prohlížet data inventarizační plochy...");
                Assert.Equal(new[] { "plot,soil", "plot:2:2/Smrk", "1/Borovice" }, shown);

                Select(targets, null);
                // The caption is empty, which is why the text follows a bare "|".
                Assert.Equal("|Není vybrána žádná plocha pro zobrazení dat.", Seen(form, "Prohlížet data inventarizační plochy..."));
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedPlotWithItsRows()
        {
            Db.Reset();
            Db.Exec("INSERT INTO nfi_data.plot VALUES (1, 'Borovice'), (2, 'Smrk'); INSERT INTO nfi_data.soil VALUES (1, NULL), (2, NULL)");
            AccessImportTests.MakeProject();
            using (FormMain form = AccessImportTests.OpenBoth())
            {
                Assert.Equal(new[] { "1:importovaná", "2:importovaná" }, AccessImportTests.States(form, "viewSourcePlotList"));
                Select(Grid(form, "viewTargetPlotList"), "1");
                Dialogs.Click(form, "Smazat plochu v cílové databázi");
                // Deleting plot 1 must remove it from both plot and soil.
                Assert.Equal("2", Db.Scalar("SELECT string_agg(id_plot::text, ',') FROM nfi_data.plot"));
                Assert.Equal("2", Db.Scalar("SELECT string_agg(id_plot::text, ',') FROM nfi_data.soil"));
                Assert.Equal(1, Grid(form, "viewTargetPlotList").Rows.Count);
                // The source row of plot 1 goes back to "nová" once the target no longer holds it.
                Assert.Equal(new[] { "1:nová", "2:importovaná" }, AccessImportTests.States(form, "viewSourcePlotList"));

                Select(Grid(form, "viewTargetPlotList"), null);
                Assert.Equal("|Není vybrána žádná plocha ke smazání.", Seen(form, "Smazat plochu v cílové databázi"));
            }
        }

        [Fact]
        public void WithoutATargetEachJobSaysSo()
        {
            using (FormMain form = new FormMain())
            {
                form.Show();
                // Without connecting, each job shows a caption naming the missing connection and a
                // job-specific text; StartsWith is used because the texts continue.
                Assert.StartsWith("Aplikace není připojena k cílové databázi.|Pro práci s fotografiemi", Seen(form, "Importovat fotografie ploch..."));
                Assert.StartsWith("Aplikace není připojena k cílové databázi.|Není možné načíst", Seen(form, "Načíst seznam ploch cílové databáze"));
                Assert.StartsWith("Aplikace není připojena k cílové databázi.|Není vybrána žádná plocha pro zobrazení", Seen(form, "Prohlížet data inventarizační plochy..."));
                Assert.StartsWith("Aplikace není připojena k cílové databázi.|Není vybrána žádná plocha ke smazání", Seen(form, "Smazat plochu v cílové databázi"));
            }
        }

        [Fact]
        public void APhotoGoesInAsALargeObjectComesBackIdenticalAndIsDeleted()
        {
            Db.Reset();
            Db.Exec("INSERT INTO nfi_data.plot VALUES (1, 'Borovice'), (2, 'Smrk'); INSERT INTO nfi_data.soil VALUES (1, NULL), (2, NULL)");
            // saved is pre-filled with 100000 zero bytes, so the later equality check shows the
            // save replaced it with the photo's bytes.
            string jpg = Photo(), saved = Path.Combine(Path.GetTempPath(), "dp_saved.jpg"), gone = Path.Combine(Path.GetTempPath(), "dp_gone.jpg");
            File.WriteAllBytes(saved, new byte[100000]);
            using (FormMain main = Connected())
            using (FormPlotPhoto form = new FormPlotPhoto(Migration(main)))
            {
                form.Show();
                DataGridView list = Grid(form, "viewSoilSond");
                PictureBox fromDb = Dialogs.Find<PictureBox>(form).First(p => p.Name == "pictureDatabasePhoto");
                Assert.Equal(new[] { "1:nová", "2:nová" }, list.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["p_id"].Value + ":" + r.Cells["state"].Value));

                Select(list, "1");
                using (new Dialogs(Dialogs.File(jpg))) Dialogs.Click(form, "Otevřít obrázek půdní sondy ze souboru...");
                Dialogs.Click(form, "Nahrát obrázek půdní sondy do databáze");
                // The large object referenced by plot 1's soil row must exist and be owned by
                // postgres.
                Assert.Equal("postgres", Db.Scalar("SELECT pg_get_userbyid(m.lomowner) FROM nfi_data.soil s JOIN pg_largeobject_metadata m ON m.oid = s.sond_photo WHERE s.id_plot = 1"));
                Assert.Equal("importovaná", list.Rows[0].Cells["state"].Value);
                // Opening with FileShare.None throws if the program still holds the file, so this
                // shows the upload released it.
                using (File.Open(jpg, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }

                // A file gone before the import leaves the plot without a photo.
                File.Copy(jpg, gone, true);
                Select(list, "2");
                using (new Dialogs(Dialogs.File(gone))) Dialogs.Click(form, "Otevřít obrázek půdní sondy ze souboru...");
                // The file disappears after it was chosen but before the upload.
                File.Delete(gone);
                Assert.StartsWith(NpgExceptions.LoImportException + "|", Dialogs.Message(() => Dialogs.Click(form, "Nahrát obrázek půdní sondy do databáze")));
                // The failed upload must leave only plot 1's large object and reference.
                Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM pg_largeobject_metadata"));
                Assert.Equal(1L, Db.Scalar("SELECT count(sond_photo) FROM nfi_data.soil"));

                Select(list, "2");
                // Plot 2 has no stored photo, so the click shows no image and saving it is
                // refused.
                Click(list);
                Assert.Null(fromDb.Image);
                Assert.Equal("|Není vybrána žádná fotografie pro uložení do souboru.", Seen(form, "Uložit fotografii do souboru"));

                Select(list, "1");
                Click(list);
                Assert.Equal(new Size(8, 8), fromDb.Image.Size);
                // Later runs the save-dialog step from that dialog's own loop, so the message that
                // follows the save gets Press("OK").
                using (new Dialogs(Dialogs.Later(Dialogs.File(saved, "Save")), Dialogs.Press("OK"))) Dialogs.Click(form, "Uložit fotografii do souboru");
                Assert.Equal(File.ReadAllBytes(jpg), File.ReadAllBytes(saved));

                // Removing plot 1's photo must delete both its large object and the soil row's
                // reference.
                Dialogs.Click(form, "Odstranit fotografii z databáze");
                Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM pg_largeobject_metadata"));
                Assert.Equal(0L, Db.Scalar("SELECT count(sond_photo) FROM nfi_data.soil"));
            }
        }

        private static string Photo()
        {
            // The same temp path is rewritten on each call with an 8x8 image holding one red
            // pixel.
            string jpg = Path.Combine(Path.GetTempPath(), "dp_probe.jpg");
            using (Bitmap bmp = new Bitmap(8, 8)) { bmp.SetPixel(1, 1, Color.Red); bmp.Save(jpg, ImageFormat.Jpeg); }
            return jpg;
        }

        [Fact]
        public void AReadOnlyRoleWithSemicolonsInItsPasswordSeesThePhoto()
        {
            Db.Reset();
            // The bytes become hex text so SQL can rebuild them with decode and lo_from_bytea.
            string hex = BitConverter.ToString(File.ReadAllBytes(Photo())).Replace("-", "");
            // The DO block ignores duplicate_object so the role survives reruns. The password's
            // ";" and "=" must survive building the connection string. GRANT on a large object
            // needs a literal OID, so the grant is built with format inside EXECUTE.
            Db.Exec("DO $$ BEGIN CREATE ROLE dp_reader LOGIN; EXCEPTION WHEN duplicate_object THEN NULL; END $$; " +
                    "ALTER ROLE dp_reader PASSWORD 'čte;jen=to'; GRANT USAGE ON SCHEMA nfi_data TO dp_reader; GRANT SELECT ON ALL TABLES IN SCHEMA nfi_data TO dp_reader; " +
                    "INSERT INTO nfi_data.plot VALUES (1, 'Borovice'); INSERT INTO nfi_data.soil VALUES (1, lo_from_bytea(0, decode('" + hex + "', 'hex'))); " +
                    "DO $$ BEGIN EXECUTE format('GRANT SELECT ON LARGE OBJECT %s TO dp_reader', (SELECT sond_photo FROM nfi_data.soil)); END $$");
            using (FormMain main = new FormMain())
            {
                main.Show();
                using (new Dialogs(Db.LoginAs("dp_reader", "čte;jen=to"))) Dialogs.Click(main, "Připojit cílovou databázi...");
                Assert.Equal(1, Grid(main, "viewTargetPlotList").Rows.Count);
                using (FormPlotPhoto form = new FormPlotPhoto(Migration(main)))
                {
                    form.Show();
                    DataGridView list = Grid(form, "viewSoilSond");
                    Select(list, "1");
                    Dialogs messages = new Dialogs();
                    // Showing the photo as this role must open no message window.
                    using (messages) Click(list);
                    Assert.Empty(messages.Seen);
                    Assert.Equal(new Size(8, 8), Dialogs.Find<PictureBox>(form).First(p => p.Name == "pictureDatabasePhoto").Image.Size);
                }
            }
        }
    }
}
