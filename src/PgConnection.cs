/*
 * Wraps one PostgreSQL connection whose settings start from the stored application settings and
 * change only when SetConnection succeeds in opening a test connection. Each self-contained
 * operation (commands, queries, large-object read, import and delete) opens the shared connection,
 * does its work and closes it again, so the connection is normally closed between calls. Errors
 * are shown in a warning box instead of being thrown, and the method then returns an empty or zero
 * result. The overloads that take a connection and a transaction skip all of this and leave
 * opening, committing and error handling to the caller. Large-object saving and unzipping build on
 * LoRead, and the unzip step checks each archive entry's path before extracting it.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using Npgsql;
using NpgsqlTypes;
using Ionic.Zip;
namespace dp
{

    /// <summary>
    /// Npg error messages
    /// </summary>
    public static class NpgExceptions
    {
        /// <summary>
        /// Most of these texts are used as the caption of a warning box whose body is the exception
        /// message; ConnectionClosed is instead shown as the body, with an empty caption.
        /// </summary>
        public static string OpenConnectionException = "Chyba při otevření připojení k databázi PostgreSQL.";

        public static string CloseConnectionException = "Chyba při uzavření připojení k databázi PostgreSQL.";

        public static string ExecuteNonQueryException = "Chyba SQL příkazu.";

        public static string ExecuteScalarException = "Chyba SQL příkazu.";

        public static string QueryResultException = "Chyba při čtení tabulky databáze PostgreSQL.";

        public static string ConnectionClosed = "Připojení k databázi PostgreSQL není otevřené.";

        public static string LoReadException = "Chyba při čtení binárních dat z databáze PostgreSQL.";

        public static string LoSaveException = "Chyba při zápisu souboru.";

        public static string LoUnzipException = "Chyba při extrakci dat z archivu.";

        public static string LoImportException = "Chyba při importu binárních dat do databáze PostgreSQL.";

        public static string LoDeleteException = "Chyba při mazání binárních dat z databáze PostgreSQL.";
    }

    /// <summary>
    /// PostgreSQL connection and database operations
    /// </summary>
    public class Npg
    {
        #region Properties
        /// <summary>
        /// Server, port, database name and user id are kept here as they were last used and shown
        /// by ConnectionInfo; changing them does not rebuild the connection string.
        /// </summary>
        protected string _server;
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }
        protected string _port;
        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }
        protected string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        protected string _uid;
        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// Set from SetConnection's argument on success; Initialize resets it to empty, so a new
        /// instance starts with no password.
        /// </summary>
        protected string _psw;
        public string Psw
        {
            get { return _psw; }
            set { _psw = value; }
        }

        /// <summary>
        /// The one connection shared by every method below that opens and closes around its work.
        /// </summary>
        protected NpgsqlConnection _connection;
        /// <summary>
        /// Connection
        /// </summary>
        public NpgsqlConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        /// <summary>
        /// Written by Open and Close; callers test it right after Open to learn whether the open
        /// worked, since Open reports failures itself and does not throw.
        /// </summary>
        protected bool _connected;
        /// <summary>
        /// Connected
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        /// <summary>
        /// Set only by a successful SetConnection and cleared by CancelConnection; ConnectionInfo
        /// reads this flag rather than Connected, because the connection is closed between
        /// operations.
        /// </summary>
        protected bool _initialized;
        public bool Initialized
        {
            get { return _initialized; }
            set { _initialized = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public Npg()
        {
            // Loads the last stored server, port, database and user, but the connection has no
            // connection string until SetConnection succeeds.
            Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize conection
        /// </summary>
        private void Initialize()
        {
            // Takes the remembered values from the settings; Initialized stays at its default
            // false.
            _server = ApplicationSettings.NpgServerIP;
            _port = ApplicationSettings.NpgServerPort;
            _name = ApplicationSettings.NpgDatabaseName;
            _uid = ApplicationSettings.NpgUid;
            _psw = string.Empty;
            _connection = new NpgsqlConnection();
            _connected = false;
        }

        /// <summary>
        /// Initialize conection
        /// </summary>
        private void InitializeConnection(string server, string port, string name, string uid, string psw)
        {
            _server = server;
            _port = port;
            _name = name;
            _uid = uid;
            _psw = psw;
            // Marks the instance usable for ConnectionInfo after a successful test open.
            _initialized = true;

            // Each value is added to its history list only when absent, so repeated connections to
            // the same server add no duplicates.
            if (!ApplicationSettings.NpgServerIPList.Contains(server))
                ApplicationSettings.AddNpgServerIP(server);
            if (!ApplicationSettings.NpgServerPortList.Contains(port))
                ApplicationSettings.AddNpgServerPort(port);
            if (!ApplicationSettings.NpgDatabaseNameList.Contains(name))
                ApplicationSettings.AddNpgDatabaseName(name);
            if (!ApplicationSettings.NpgUidList.Contains(uid))
                ApplicationSettings.AddNpgUid(uid);
        }

        /// <summary>
        /// Set connection to PostgreSQL
        /// </summary>
        public void SetConnection()
        {
            // The dialog receives this instance and is modal, so control returns only after the
            // user closes it.
            FormConnection formConnection = new FormConnection(this);
            formConnection.ShowDialog();
        }

        /// <summary>
        /// Same as the overload above, with a caption passed to the dialog.
        /// </summary>
        public void SetConnection(string caption)
        {
            FormConnection formConnection = new FormConnection(this, caption);
            formConnection.ShowDialog();

        }

        /// <summary>
        /// Set connection to PostgreSQL
        /// </summary>
        public void SetConnection(string server, string port, string name, string uid, string psw)
        {
            // Each value is quoted where it needs it, so a ';' or '=' inside one stays part of that
            // value. For example, server db1 and password a;b give Server=db1;...;Password="a;b";...
            StringBuilder sbConnectionString = new StringBuilder();
            DbConnectionStringBuilder.AppendKeyValuePair(sbConnectionString, "Server", server);
            DbConnectionStringBuilder.AppendKeyValuePair(sbConnectionString, "Port", port);
            DbConnectionStringBuilder.AppendKeyValuePair(sbConnectionString, "User Id", uid);
            DbConnectionStringBuilder.AppendKeyValuePair(sbConnectionString, "Password", psw);
            DbConnectionStringBuilder.AppendKeyValuePair(sbConnectionString, "Database", name);

            // The current connection is kept so it can be restored if the new one fails to open,
            // leaving the instance as it was before the attempt.
            NpgsqlConnection tempConnection = this.Connection;

            this.Connection = new NpgsqlConnection(sbConnectionString.ToString());
            // This open is only a test: the connection is closed again at the end of the method
            // whether or not it succeeded.
            this.Open();

            if (this.Connected)
            {
                // Fields and history lists are updated only after the new settings have been
                // proven to work.
                this.InitializeConnection(server, port, name, uid, psw);
            }
            else
            {
                this.Connection = tempConnection;
            }

            // zapamatovani v konfiguraci programu
            ApplicationSettings.NpgServerIP = server;
            // These settings are stored even when the test open failed, so the next Initialize
            // starts from the values the user last typed.
            ApplicationSettings.NpgServerPort = port;
            ApplicationSettings.NpgDatabaseName = name;
            ApplicationSettings.NpgUid = uid;
            // The password is not remembered: Initialize never reads it back.

            this.Close();
        }

        /// <summary>
        /// Opens PostgreSQL connection
        /// </summary>
        public void Open()
        {
            // Open reports a failure in a message box and returns normally; the Connected flag is
            // the only signal a caller gets.
            try
            {
                this.Connection.Open();
                this.Connected = true;
            }
            catch (Exception ex)
            {
                this.Connected = false;
                MessageBox.Show(ex.Message, NpgExceptions.OpenConnectionException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Closes PostgreSQL connection
        /// </summary>
        public void Close()
        {
            try
            {
                // If closing throws, Connected keeps its previous value and the message box is the
                // only report.
                this.Connection.Close();
                this.Connected = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NpgExceptions.CloseConnectionException, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Clearing Initialized makes ConnectionInfo report the database as not connected, while
        /// the stored settings stay unchanged.
        /// </summary>
        public void CancelConnection()
        {
            this.Close();
            this.Initialized = false;
        }

        /// <summary>
        /// Returns informational text
        /// </summary>
        public string ConnectionInfo()
        {
            if (this.Initialized)
            {
                return string.Format("Připojeno k databázi {0} na serveru {1}.", this.Name, this.Server);
            }
            return string.Format("Nepřipojeno k databázi {0} na serveru {1}.", this.Name, this.Server);
        }

        /// <summary>
        /// Executes a SQL statement against the connection.
        /// </summary>
        /// <param name="sqlCommand">Text of SQL command</param>
        public void ExecuteNonQuery(string sqlCommand)
        {
            // Opens, runs and closes around each call, so one command never shares a session or
            // transaction with another call.
            this.Open();
            if (this.Connected)
            {
                try
                {
                    NpgsqlCommand cmd = new NpgsqlCommand(sqlCommand, this.Connection);
                    cmd.ExecuteNonQuery();

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, NpgExceptions.ExecuteNonQueryException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    this.Close();
                }
            }
            else
            {
                // Close is called here too, so a failed open still ends with Close's reset of the
                // flag.
                this.Close();
                MessageBox.Show(NpgExceptions.ConnectionClosed, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Executes a SQL statement within the given connection and transaction.
        /// </summary>
        /// <param name="sqlCommand">Text of SQL command</param>
        public void ExecuteNonQuery(string sqlCommand, NpgsqlConnection connection, NpgsqlTransaction transaction)
        {
            // This overload does not open, close or catch anything; the caller owns the connection
            // and transaction and gets any exception.
            NpgsqlCommand cmd = new NpgsqlCommand(sqlCommand, connection, transaction);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes the query, and returns the first column of the first row in the result set returned by the query
        /// </summary>
        /// <param name="sqlCommand">Text of SQL command</param>
        /// <returns></returns>
        public string ExecuteScalar(string sqlCommand)
        {
            // Stays empty when the open fails or the command throws, so callers cannot tell a
            // failure from an empty result by the value alone.
            string returnValue = string.Empty;
            this.Open();
            if (this.Connected)
            {

                try
                {
                    NpgsqlCommand cmd = new NpgsqlCommand(sqlCommand, this.Connection);
                    // The first column of the first row is converted to text; for example SELECT
                    // 42 returns "42".
                    returnValue = cmd.ExecuteScalar().ToString();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, NpgExceptions.ExecuteScalarException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show(NpgExceptions.ConnectionClosed, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return returnValue;
        }

        /// <summary>
        /// Executes the query, and returns the first column of the first row in the result set returned by the query
        /// </summary>
        /// <param name="sqlCommand">Text of SQL command</param>
        /// <returns></returns>
        public string ExecuteScalar(string sqlCommand, NpgsqlConnection connection, NpgsqlTransaction transaction)
        {
            string returnValue = string.Empty;
            NpgsqlCommand cmd = new NpgsqlCommand(sqlCommand, connection, transaction);
            // Like the transactional ExecuteNonQuery, exceptions reach the caller unhandled.
            returnValue = cmd.ExecuteScalar().ToString();
            return returnValue;
        }

        /// <summary>
        /// Executes the query, and returns data table result set
        /// </summary>
        /// <param name="sqlCommand">Text of SQL command</param>
        /// <returns></returns>
        public DataTable QueryResult(string sqlCommand)
        {
            // Delegates with an empty parameter array so both overloads share one open, fill and
            // close path.
            return QueryResult(sqlCommand, new NpgsqlParameter[0]);
        }

        /// <summary>
        /// Executes the parameterized query, and returns data table result set
        /// </summary>
        /// <param name="sqlCommand">Text of SQL command</param>
        /// <param name="parameters">Query parameters</param>
        /// <returns></returns>
        public DataTable QueryResult(string sqlCommand, params NpgsqlParameter[] parameters)
        {
            // Returned empty, with no columns, when the open or the query fails.
            DataTable tblResult = new DataTable();
            this.Open();
            if (this.Connected)
            {
                try
                {
                    NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(sqlCommand, this.Connection);
                    // Each parameter's name must match an @name placeholder in the command text,
                    // as GetSchemaNames and GetTableList do.
                    foreach (NpgsqlParameter parameter in parameters)
                        adapter.SelectCommand.Parameters.Add(parameter);
                    // Fill reads the whole result set into memory in one step before the
                    // connection is closed.
                    adapter.Fill(tblResult);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, NpgExceptions.QueryResultException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show(NpgExceptions.ConnectionClosed, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return tblResult;
        }

        /// <summary>
        /// Executes the query, and returns the list of colums result set
        /// </summary>
        /// <param name="sqlCommand">Text of SQL command</param>
        /// <returns></returns>
        public DataTable QueryColums(string sqlCommand)
        {
            // Opens the connection directly, not through Open, so Connected is not changed by this
            // method.
            DataTable tblResult = new DataTable();
            try
            {
                Connection.Open();
                NpgsqlCommand cmd = new NpgsqlCommand(sqlCommand, Connection);
                NpgsqlDataReader read = cmd.ExecuteReader();
                // Moves to the first row; the result describes the columns, one row per column,
                // and does not depend on any data rows.
                read.Read();
                tblResult = read.GetSchemaTable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NpgExceptions.QueryResultException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Connection.Close();
            }

            return tblResult;
        }
        #endregion

        #region Large Object methods
        /// <summary>
        /// Read Large Object
        /// </summary>
        /// <param name="oid">Large Object OID</param>
        public MemoryStream LoRead(int oid)
        {
            // On failure the stream may be empty or partly written; it is returned in any case and
            // the caller must check.
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                this.Open();

                // Large object descriptors are valid only inside a transaction, so the open, read
                // and close happen between BeginTransaction and Commit.
                NpgsqlTransaction t = this._connection.BeginTransaction();
                LargeObjectManager lbm = new LargeObjectManager(this._connection);
                // Opened for reading only, so a role granted only SELECT on the object can read it.
                LargeObject lo = lbm.Open(oid, LargeObjectManager.READ);
                // The whole object is read in one call into memory, so its size is limited by
                // available memory.
                byte[] buffer = new byte[lo.Size()];

                //read from lo 
                buffer = lo.Read(lo.Size());

                // save to memory tream
                memoryStream.Write(buffer, 0, lo.Size());

                //close lo 
                lo.Close();

                t.Commit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NpgExceptions.LoReadException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Close();
            }
            // The stream's position is left at its end; LoSave uses GetBuffer and Length and so
            // does not need to rewind it.
            return memoryStream;
        }

        /// <summary>
        /// Save Large Object data (file)
        /// </summary>
        /// <param name="oid">Large Object OID</param>
        public void LoSave(int oid)
        {
            //Save File Dialog
            SaveFileDialog sfd = new SaveFileDialog();
            // FileOk fires only when the user confirms a file name, so cancelling the dialog saves
            // nothing.
            sfd.FileOk += new CancelEventHandler((sender, e) =>
            {
                //save
                this.LoSave(oid, sfd.FileName);
            });

            //show save dialog
            sfd.ShowDialog();
        }

        /// <summary>
        /// Save Large Object data (file)
        /// </summary>
        /// <param name="oid">Large Object OID</param>
        /// <param name="name">Output file name</param>
        /// <param name="ext">Output file extension</param>
        /// <param name="filter">Output file filter</param>
        public void LoSave(int oid, string name, string ext, string filter)
        {
            //Save File Dialog
            SaveFileDialog sfd = new SaveFileDialog();
            // Preset extension, filter and suggested name; the actual save happens in the FileOk
            // handler, as in the overload above.
            sfd.DefaultExt = ext;
            sfd.Filter = filter;
            sfd.FileName = name;
            sfd.FileOk += new CancelEventHandler((sender, e) =>
            {
                //save
                this.LoSave(oid, sfd.FileName);
            });

            //show save dialog
            sfd.ShowDialog();
        }

        /// <summary>
        /// Save Large Object data (file)
        /// </summary>
        /// <param name="oid">Large Object OID</param>
        /// <param name="path">path image file</param>
        public void LoSave(int oid, string path)
        {
            // Replaced by LoRead's stream on the next line; this initial instance only guarantees
            // that finally has something to close.
            MemoryStream mem = new MemoryStream();
            try
            {
                // LoRead shows its own errors and returns normally, so a failed read still creates
                // the file, possibly empty.
                mem = LoRead(oid);

                //write to image 
                FileStream filestream = File.Create(path);
                // GetBuffer can be longer than the data, so only Length bytes are written.
                // Create truncates, so a longer existing file keeps none of its old bytes.
                filestream.Write(mem.GetBuffer(), 0, Convert.ToInt32(mem.Length));
                // Closed here only on success; if Write throws, the catch below shows the error.
                filestream.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NpgExceptions.LoSaveException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Closes the stream returned by LoRead, releasing its buffer after the file is
                // written.
                mem.Close();
            }
        }

        /// <summary>
        /// Extract zipped Large Object data (file)
        /// </summary>
        /// <param name="oid">Large Object OID</param>
        /// <param name="extractPath">extract path</param> 
        /// <param name="zipPath">path image file</param>
        public void LoUnZip(int oid, string extractPath, string zipPath)
        {
            try
            {
                // LoSave reports its own errors and does not throw, so the archive read below runs
                // even after a failed save and fails there instead.
                LoSave(oid, zipPath);
                using (ZipFile zip = ZipFile.Read(zipPath))
                {
                    // An empty or null extract path means the current directory; the base is made
                    // absolute and stripped of a trailing separator so IsInsideFolder can compare
                    // it to full entry paths.
                    string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(extractPath) ? "." : extractPath)
                        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                    foreach (ZipEntry e in zip)
                    {
                        // Entries are checked one by one while extracting, so entries earlier in
                        // the archive are already written when a later entry is rejected and the
                        // rest are skipped.
                        if (!IsInsideFolder(baseFullPath, e.FileName))
                            throw new IOException("Položka archivu směřuje mimo cílovou složku: " + e.FileName);
                        // Existing files with the same name are replaced without asking.
                        e.Extract(extractPath, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NpgExceptions.LoUnzipException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns true when the entry resolves to the base folder itself or to a path below it.
        /// </summary>
        private static bool IsInsideFolder(string baseFullPath, string entryName)
        {
            // Both slash kinds are turned into the platform separator so entries stored with
            // either resolve the same way.
            string relative = entryName.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar);
            // GetFullPath collapses ".." segments; with base C:\out, entry "../x.txt" becomes
            // C:\x.txt and "sub/a.txt" becomes C:\out\sub\a.txt, and a rooted entry replaces the
            // base entirely in Combine.
            string target = Path.GetFullPath(Path.Combine(baseFullPath, relative))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Appending the separator before StartsWith keeps a sibling such as C:\outside from
            // matching base C:\out; the comparison ignores case.
            return string.Equals(target, baseFullPath, StringComparison.OrdinalIgnoreCase)
                || target.StartsWith(baseFullPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Import file to Large Object data
        /// </summary>
        /// <param name="path">Image path</param>
        /// <returns>Large Object OID</returns>
        public int LoImport(string path)
        {
            // 0 is returned when the import fails, also after Create, since the transaction that
            // created the object is then never committed.
            int loOid = 0;
            // The object is created, filled from the file and committed in one transaction, so a
            // failure at any step leaves no committed object.
            try
            {
                this.Open();

                //Large Object
                NpgsqlTransaction t = this._connection.BeginTransaction();
                LargeObjectManager lbm = new LargeObjectManager(this._connection);
                // Create returns the new object's OID, which becomes the return value if the rest
                // succeeds.
                loOid = lbm.Create(LargeObjectManager.READWRITE);
                LargeObject lo = lbm.Open(loOid, LargeObjectManager.READWRITE);

                //file operation
                byte[] buf;
                // The whole file is loaded into one array before writing, so file size is bounded
                // by memory.
                using (FileStream fs = File.OpenRead(path))
                {
                    buf = new byte[fs.Length];
                    fs.Read(buf, 0, Convert.ToInt32(fs.Length));
                }

                //writ to Large Object
                lo.Write(buf);
                lo.Close();
                // Only this commit makes the new object and its contents permanent.
                t.Commit();
            }
            catch (Exception ex)
            {
                // Reset so the caller sees 0 even when the failure came after Create had assigned
                // an OID.
                loOid = 0;
                MessageBox.Show(ex.Message, NpgExceptions.LoImportException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Close();
            }

            return loOid;
        }

        /// <summary>
        /// Update owner of large object
        /// </summary>
        /// <param name="oid">Large Object OID</param>
        public void LoSetOwner(int oid)
        {
            // altering large object
            string command
                = string.Format("ALTER LARGE OBJECT {0} OWNER TO {1} ",
                                    oid.ToString(), ApplicationSettings.AdmRole);
            // The read-write role gets all privileges and the read role only SELECT, matching the
            // READ mode that LoRead opens objects with.
            string command_rw
                = string.Format("GRANT ALL ON LARGE OBJECT {0} TO {1} ",
                                    oid.ToString(), ApplicationSettings.RWRole);
            string command_r
                = string.Format("GRANT SELECT ON LARGE OBJECT {0} TO {1} ",
                                    oid.ToString(), ApplicationSettings.RRole);
            // Each statement runs in its own open and close through ExecuteNonQuery, which reports
            // errors itself, so a failing statement does not stop the next ones.
            this.ExecuteNonQuery(command);
            this.ExecuteNonQuery(command_rw);
            this.ExecuteNonQuery(command_r);
        }

        /// <summary>
        /// Delete Large Object
        /// </summary>
        /// <param name="oid">large object OID</param>
        public void LoDelete(int oid)
        {
            try
            {
                this.Open();
                // Deletion also runs in a transaction; if Delete throws, Commit is skipped and the
                // object is not removed.
                NpgsqlTransaction t = this._connection.BeginTransaction();
                LargeObjectManager lbm = new LargeObjectManager(this._connection);
                lbm.Delete(oid);
                t.Commit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NpgExceptions.LoDeleteException, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            finally
            {
                this.Close();
            }
        }

        #endregion

        #region Schema's methods
        /// <summary>
        /// Uses the database name stored in settings, not the Name of this instance, which can
        /// differ after SetConnection.
        /// </summary>
        public DataTable GetSchemaNames()
        {
            return GetSchemaNames(ApplicationSettings.NpgDatabaseName);
        }

        /// <summary>
        /// Lists schema names and owners for one catalog, excluding information_schema and every
        /// schema whose name starts with pg_, sorted by name.
        /// </summary>
        public DataTable GetSchemaNames(string catalog_name)
        {
            DataTable table = new DataTable("schemata");
            string command
                = "SELECT schema_name, schema_owner " +
                  "FROM information_schema.schemata " +
                  "WHERE schema_name <> 'information_schema'" +
                  "AND schema_name !~ E'^pg_' " +
                  "AND catalog_name = @catalog_name " +
                  "ORDER BY schema_name ";
            // The table created above is replaced by QueryResult's table, so its "schemata" name
            // is not kept; a null catalog name is sent as an empty string.
            table = QueryResult(command, new NpgsqlParameter("catalog_name", catalog_name ?? string.Empty));
            return table;
        }

        #endregion

        #region User management
        /// <summary>
        /// Returns one row per group name from pg_group, sorted by name; the "pg_group" table name
        /// is lost when QueryResult's table replaces it.
        /// </summary>
        public DataTable GetUserGroups()
        {
            DataTable table = new DataTable("pg_group");
            string command
                = string.Format("SELECT groname " +
                                "FROM pg_group " + 
                                "ORDER BY groname " );
            // Like every QueryResult call, errors are shown to the user and produce an empty
            // table.
            table = QueryResult(command);
            return table;
        }
        #endregion

        #region Utility methods
        /// <summary>
        /// Get list of schema tables
        /// </summary>
        /// <param name="schema_name">schema name</param>
        public ArrayList GetTableList(string schema_name)
        {
            // Holds one TableInfo per row; empty when the query fails or the schema has no
            // matching tables.
            ArrayList tables = new ArrayList();

            DataTable table = new DataTable();
            string command
                = "SELECT table_schema, table_name " +
                  "FROM information_schema.tables " +
                  "WHERE table_schema = @schema_name " + 
                  "AND is_insertable_into = 'YES' "+
                  "ORDER BY table_name;";
            // Only tables that accept inserts are listed, so views that cannot be inserted into
            // are left out.
            table = this.QueryResult(command, new NpgsqlParameter("schema_name", schema_name ?? string.Empty));

            foreach (DataRow row in table.Rows)
            {
                // Each entry keeps the schema and table name from the row, in name order.
                tables.Add(new TableInfo(row["table_schema"].ToString(), row["table_name"].ToString()));
            }

            return tables;
        }

        /// <summary>
        /// Get list of colums of table
        /// </summary>
        /// <param name="schema_name">schema name</param>
        /// <param name="table_name">table name</param>
        public ArrayList GetColumnsList(string schema_name, string table_name)
        {
            // Holds one ColumnInfo per column in table definition order, or nothing when the query
            // fails.
            ArrayList cols = new ArrayList();

            DataTable table = new DataTable();
            string command
                = "SELECT " +
                  "    cols.attname AS column_name, " +
                  "    coalesce(des.description, cols.attname) AS column_comment " +
                  "FROM  pg_attribute  AS cols " +
                  "LEFT JOIN 	pg_description 	AS des " +
                  "    ON  des.objoid  = cols.attrelid AND des.objsubid = cols.attnum " +
                  "WHERE  cols.attnum > 0 " +
                  "AND    NOT cols.attisdropped " +
                  "AND    cols.attrelid = (quote_ident(@schema_name) || '.' || quote_ident(@table_name))::regclass  " +
                  "ORDER  BY cols.attnum; ";
            // quote_ident makes the names resolve exactly as given, including capitals; attnum > 0
            // skips system columns and dropped columns are excluded. A table that does not exist
            // makes the regclass cast fail, which QueryResult reports and turns into an empty
            // list.
            table = this.QueryResult(command,
                new NpgsqlParameter("schema_name", schema_name ?? string.Empty),
                new NpgsqlParameter("table_name", table_name ?? string.Empty));

            foreach (DataRow row in table.Rows)
            {
                // The comment falls back to the column name when there is no description, so a
                // column id without a comment yields comment id.
                cols.Add(new ColumnInfo(schema_name, table_name, row["column_name"].ToString(), row["column_comment"].ToString()));
            }

            return cols;
        }

        #endregion
    }
}
