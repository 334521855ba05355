using System;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using Npgsql;

namespace dp.Tests
{
    /// <summary>
    /// The test database dp_test on 127.0.0.1 (scripts/setup.sh), and Access project files made
    /// through the ODBC stand-in.
    /// </summary>
    public static class Db
    {
        public const string Name = "dp_test";
        /// <summary>
        /// DP_PGPASSWORD overrides the default password, both for these connections and for Login.
        /// </summary>
        public static readonly string Password = Environment.GetEnvironmentVariable("DP_PGPASSWORD") ?? "postgres";

        public static NpgsqlConnection Open()
        {
            NpgsqlConnection c = new NpgsqlConnection(string.Format("Server=127.0.0.1;Port=5432;User Id=postgres;Password={0};Database={1}", Password, Name));
            c.Open();
            return c;
        }

        public static object Scalar(string sql)
        {
            // Returns only the first column of the first row. PostgreSQL counts come back as long,
            // which is why the tests compare them with 2L.
            using (NpgsqlConnection c = Open()) return new NpgsqlCommand(sql, c).ExecuteScalar();
        }

        public static void Exec(string sql)
        {
            using (NpgsqlConnection c = Open()) new NpgsqlCommand(sql, c).ExecuteNonQuery();
        }

        public static void Reset()
        {
            // All large objects are unlinked before the four tables are truncated. CASCADE also
            // empties any table with a foreign key to one of them. Both statements run as one
            // command.
            Exec("SELECT lo_unlink(oid) FROM pg_largeobject_metadata; " +
                 "TRUNCATE nfi_data.plot, nfi_data.soil, stage.plot_metadata, stage.batch_metadata CASCADE");
        }

        /// <summary>Fills the login dialog for the test database and presses OK.</summary>
        public static readonly Action<Form> Login = LoginAs("postgres", Password);

        public static Action<Form> LoginAs(string user, string password)
        {
            return form =>
            {
                // Boxes are found by control name, so renaming one in FormConnection breaks every
                // scripted login.
                Control[] boxes = Dialogs.Find<Control>(form).ToArray();
                boxes.First(c => c.Name == "cmbServer").Text = "127.0.0.1";
                boxes.First(c => c.Name == "cmbPort").Text = "5432";
                boxes.First(c => c.Name == "cmbDatabase").Text = Name;
                boxes.First(c => c.Name == "cmbUid").Text = user;
                boxes.First(c => c.Name == "txtPsw").Text = password;
                Dialogs.Press("OK")(form);
            };
        }

        /// <summary>Makes a project file (an SQLite database named *.mdb) and runs the SQL in it.</summary>
        public static string Project(string path, params string[] sql)
        {
            // Deleting first makes each call start from an empty file, so CREATE TABLE does not
            // meet a table left by an earlier run. File.Delete does nothing if the file is absent.
            System.IO.File.Delete(path);
            using (OdbcConnection c = new OdbcConnection(string.Format("Driver={0};Dbq={1};", ApplicationSettings.AcsDriver, path)))
            {
                c.Open();
                // The statements run in order without a transaction. A failing one throws and
                // leaves the earlier ones applied.
                foreach (string s in sql) new OdbcCommand(s, c).ExecuteNonQuery();
            }
            return path;
        }
    }
}
