/*
 * Tests the project-management path, where a zipped Access project is stored in PostgreSQL as a
 * large object, listed, downloaded and imported into the target tables. A second test checks that
 * unzipping refuses an entry whose path climbs out of the data folder. StoreZip builds the zip in
 * memory and passes its bytes to lo_from_bytea. The returned OID is then either written into
 * stage.batch_metadata or passed straight to Npg.LoUnZip. Each test starts with Db.Reset, so rows
 * left by earlier tests do not leak in.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Xunit;

namespace dp.Tests
{
    public class ManagementTests
    {
        /// <summary>Stores a zip holding the given entries (name, file) as a large object; returns its OID.</summary>
        private static uint StoreZip(params string[] entries)
        {
            // The archive is opened with leaveOpen true and writes its central directory when its
            // using block ends, so ToArray must run after that block for the bytes to form a
            // complete zip.
            MemoryStream zip = new MemoryStream();
            // entries is read in pairs: entries[i] is the name inside the zip and entries[i + 1]
            // the file that fills it. ("batch7/batch7.mdb", mdb) therefore gives one entry inside
            // a batch7 folder.
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                for (int i = 0; i < entries.Length; i += 2)
                    using (Stream s = archive.CreateEntry(entries[i]).Open())
                    {
                        byte[] data = File.ReadAllBytes(entries[i + 1]);
                        s.Write(data, 0, data.Length);
                    }
            using (NpgsqlConnection c = Db.Open())
            {
                // lo_from_bytea with OID 0 lets the server choose a new OID; Npgsql returns an oid
                // as uint, hence the cast.
                NpgsqlCommand cmd = new NpgsqlCommand("SELECT lo_from_bytea(0, @data)", c);
                cmd.Parameters.AddWithValue("data", zip.ToArray());
                return (uint)cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void CheckedPlotsOfABatchAreDownloadedAndImported()
        {
            Db.Reset();
            string mdb = Path.Combine(Path.GetTempPath(), "dp_batch.mdb");
            Db.Project(mdb,
                "CREATE TABLE plot (id_plot INTEGER, pname TEXT)",
                "INSERT INTO plot VALUES (1, 'Borovice'), (2, 'Smrk')",
                "CREATE TABLE soil_probe (id_plot INTEGER, photo TEXT)",
                "INSERT INTO soil_probe VALUES (1, 'a'), (2, 'b')");
            uint oid = StoreZip("batch7/batch7.mdb", mdb);
            // Plots 1 and 2 of batch 7 carry true and plot 3 carries false; the grid is expected
            // to list only the first two.
            Db.Exec(string.Format("INSERT INTO stage.batch_metadata VALUES (7, 'batch7', {0}); " +
                "INSERT INTO stage.plot_metadata VALUES (1, 'Borovice', 7, true), (2, 'Smrk', 7, true), (3, 'Neplatná', 7, false)", oid));
            AccessImportTests.UseEtl("id_plot");
            using (FormMain form = new FormMain())
            {
                form.Show();
                // The target connection comes first; opening management then asks for a second
                // login, the source database, answered by the next Dialogs.
                using (new Dialogs(Db.Login)) Dialogs.Click(form, "Připojit cílovou databázi...");
                Dialogs login = new Dialogs(Db.Login);
                using (login) Dialogs.Click(form, "Otevřít management projektů...");
                // Exactly one window may open during that click, and its caption must be the
                // source connection's.
                Assert.StartsWith("Připojení k databázi PostgreSQL (zdroj dat)|", login.Seen.Single());
                DataGridView view = TargetTests.Grid(form, "viewSourcePlotList");
                // Each row is rendered as p_id, b_id, b_project_file and state joined by spaces,
                // so plot 1 of batch 7 reads "1 7 batch7 nová".
                Assert.Equal(new[] { "1 7 batch7 nová", "2 7 batch7 nová" }, view.Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(" ", new[] { "p_id", "b_id", "b_project_file", "state" }.Select(c => r.Cells[c].Value))));

                Dialogs.Click(form, "Vybrat všechny plochy");
                string log = null;
                // The import ends by showing a window holding its log in a TextBox; the step
                // copies that text and closes the window so the click can return.
                using (new Dialogs(f => { log = Dialogs.Find<TextBox>(f).First().Text; f.Close(); }))
                    Dialogs.Click(form, "Importovat plochy do databáze");

                Assert.Contains("Tabulka soil vloženo: 1 řádků.", log);
                Assert.Equal("1 Borovice,2 Smrk", Db.Scalar("SELECT string_agg(id_plot || ' ' || pname, ',' ORDER BY id_plot) FROM nfi_data.plot"));
                // The download unpacks under DataFolder and keeps the batch7 folder taken from the
                // entry name.
                Assert.True(File.Exists(Path.Combine(ApplicationSettings.DataFolder, "batch7", "batch7.mdb")));
                Assert.Equal(new[] { "1:importovaná", "2:importovaná" }, AccessImportTests.States(form, "viewSourcePlotList"));
            }
        }

        [Fact]
        public void AZipEntryLeadingOutOfTheDataFolderIsRefused()
        {
            Db.Reset();
            // The parent of DataFolder is where "../dp_outside.txt" lands when joined to
            // DataFolder.
            string outside = Path.Combine(Path.GetDirectoryName(ApplicationSettings.DataFolder), "dp_outside.txt");
            // Deleting first lets the final File.Exists check show that nothing was written during
            // this run.
            File.Delete(outside);
            // GetTempFileName creates an empty file, which is enough content for the entry.
            string content = Path.GetTempFileName();
            uint oid = StoreZip("../dp_outside.txt", content);
            ApplicationSettings.Initialize();
            Npg npg = new Npg();
            npg.SetConnection("127.0.0.1", "5432", Db.Name, "postgres", Db.Password);
            // Dialogs.Message joins caption and text with "|", so the expectation is the exception
            // caption followed by the message naming the rejected entry.
            Assert.Equal(NpgExceptions.LoUnzipException + "|Položka archivu směřuje mimo cílovou složku: ../dp_outside.txt",
                Dialogs.Message(() => npg.LoUnZip((int)oid, ApplicationSettings.DataFolder, Path.Combine(ApplicationSettings.DataFolder, "evil.zip"))));
            Assert.False(File.Exists(outside));
        }
    }
}
