/*
 * Manages an ODBC connection to an Access file that serves as the source database, and reads its
 * tables, columns and query results. The constructor loads the driver, file name, user and
 * password from ApplicationSettings. SetConnection then tries a new connection string: it keeps
 * the string and marks the object Initialized only if the connection opens, and otherwise restores
 * the previous connection. Between calls the connection is held closed. Each read opens it, does
 * its work and closes it in a finally block. Errors are kept in ExceptionMessage and, except in
 * TestQuery, are also shown in a warning box.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace dp
{
    /// <summary>
    /// Třída pro správu připojní ke zdrojové databázi Access
    /// </summary>
    public class Access
    {

        #region Deklarace proměnných

        /// <summary>
        /// These hold the values from ApplicationSettings until a successful SetConnection replaces
        /// them, and that call writes them back to the settings as well.
        /// </summary>
        private string          _driver;
        private string          _name;
        private string          _uid;
        private string          _psw;

        /// <summary>
        /// SetConnection replaces this connection. Every other member opens and closes it per call.
        /// </summary>
        private OdbcConnection  _connection;
        /// <summary>
        /// Open sets this to true and Close sets it to false, so after SetConnection it is false
        /// even on success; Initialized is what records success.
        /// </summary>
        private bool            _connected;
        /// <summary>
        /// Stays false until InitializeConnection runs or the property is set, and is cleared again
        /// by CancelConnection.
        /// </summary>
        private bool            _initialized;

        /// <summary>
        /// Reset to empty after each successful operation, so it holds only the text of the latest
        /// failure.
        /// </summary>
        private string          _exception_message;

        #endregion


        #region Deklarace vlastností

        /// <summary>
        /// ODBC driver
        /// </summary>
        public string Driver
        {
            get { return _driver; }
            set { _driver = value; }
        }


        /// <summary>
        /// Název databáze
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        /// <summary>
        /// Uživatelské jméno pro přístup k databázi
        /// </summary>
        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }


        /// <summary>
        /// Heslo pro přístup k databázi
        /// </summary>
        public string Psw
        {
            get { return _psw; }
            set { _psw = value; }
        }


        /// <summary>
        /// Přístup k připojení k databázi
        /// </summary>
        public OdbcConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }


        /// <summary>
        /// true, pokud je vytvořeno připojení k databázi
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }


        /// <summary>
        /// true, pokud je aplikace správně inicializována
        /// </summary>
        public bool Initialized
        {
            get { return _initialized; }
            set { _initialized = value; }
        }


        /// <summary>
        /// Chybová hláška při správě připojení
        /// </summary>
        public string ExceptionMessage
        {
            get { return _exception_message; }
        }


        #endregion


        #region Procedury připojení

        /// <summary>
        /// Inicializace připojení
        /// </summary>
        public Access()
        {
            Initialize();
        }


        /// <summary>
        /// Inicializace připojení
        /// </summary>
        public void Initialize()
        {
            // Replaces the connection with a new, empty OdbcConnection and clears Connected, but
            // leaves Initialized unchanged.
            _driver = ApplicationSettings.AcsDriver;
            _name = ApplicationSettings.AcsName;
            _uid = ApplicationSettings.AcsUid;
            _psw = ApplicationSettings.AcsPsw;

            _connection = new OdbcConnection();
            _connected = false;

            _exception_message = string.Empty;
        }


        /// <summary>
        /// Inicializace aplikace
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="name"></param>
        /// <param name="uid"></param>
        /// <param name="psw"></param>
        public void InitializeConnection(string driver, string name, string uid, string psw)
        {
            _driver = driver;
            _name = name;
            _uid = uid;
            _psw = psw;

            // Reached from SetConnection only after the connection has opened, so this flag means
            // a working connection string is stored.
            _initialized = true;

            // zaznamenání zvolených hodnot do proměnných programu
            ApplicationSettings.AcsDriver = driver;
            // Writing the values back lets a later Initialize or a new Access object start from
            // the last working settings.
            ApplicationSettings.AcsName = name;
            ApplicationSettings.AcsUid = uid;
            ApplicationSettings.AcsPsw = psw;
        }


        /// <summary>
        /// Zvolí jméno souboru a nastaví připojení
        /// </summary>
        public void SetConnection()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "mdb";
            dlg.Filter = "databáze Access|*mdb";
            // FileOk fires only when the user confirms a file, so cancelling the dialog leaves the
            // connection unchanged.
            dlg.FileOk += delegate
            {
                SetConnection(dlg.FileName);
            };
            dlg.ShowDialog();
        }


        /// <summary>
        /// Nastaví připojení podle parametru
        /// </summary>
        /// <param name="name"></param>
        public void SetConnection(string name)
        {
            // Only the file changes; the driver and credentials come from the stored settings.
            SetConnection(ApplicationSettings.AcsDriver,
                            name,
                            ApplicationSettings.AcsUid,
                            ApplicationSettings.AcsPsw);
        }


        /// <summary>
        /// Nastaví spojení podle parametrů
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="name"></param>
        /// <param name="uid"></param>
        /// <param name="psw"></param>
        public void SetConnection(string driver, string name, string uid, string psw)
        {
            // With driver X, file plots.mdb, user u and password p, the string is
            // "Driver=X;Dbq=plots.mdb;Uid=u;Psw=p;".
            string connectionString = string.Format("Driver={0};Dbq={1};Uid={2};Psw={3};", driver, name, uid, psw);

            // The old connection is kept so it can be put back if the new one fails to open; Open
            // has already shown the warning by then.
            OdbcConnection temp = Connection;
            Connection = new OdbcConnection(connectionString);
            Open();

            if (Connected)
                InitializeConnection(driver, name, uid, psw);
            else
                Connection = temp;

            // The connection is closed whether or not the attempt succeeded, because every read
            // opens it on demand.
            Close();
        }


        /// <summary>
        /// Otevření připojení k databázi Access
        /// </summary>
        public void Open()
        {
            try
            {
                Connection.Open();

                Connected = true;
                _exception_message = string.Empty;
            }
            catch (Exception ex)
            {
                // A failure leaves the connection closed and marks it as not connected, and
                // SetConnection relies on this flag to decide whether to keep the new connection.
                Connected = false;

                _exception_message = ex.Message;
                System.Windows.Forms.MessageBox.Show(_exception_message, AccessExceptions.OpenConnectionException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Uzavře připojení
        /// </summary>
        public void Close()
        {
            try
            {
                Connection.Close();

                Connected = false;
                _exception_message = string.Empty;
            }
            catch (Exception ex)
            {
                // If closing fails, Connected keeps its previous value.
                _exception_message = ex.Message;
                System.Windows.Forms.MessageBox.Show(_exception_message, AccessExceptions.CloseConnectionException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Zruší připojení
        /// </summary>
        public void CancelConnection()
        {
            Close();
            // The connection object and the stored settings stay as they are; only the flag is
            // cleared, so ConnectionInfo reports that no project is open.
            Initialized = false;
        }


        /// <summary>
        /// Pokud je databáze inicializována, vrací informaci o připojení
        /// </summary>
        /// <returns></returns>
        public string ConnectionInfo()
        {
            if (Initialized)
                return string.Format("Projekt: {0}.", Name);
            else
                return "Není otevřen žádný projekt venkovního měření.";
        }


        /// <summary>
        /// Test dotazu
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns></returns>
        public bool TestQuery(string sqlCommand)
        {
            // The whole query is run into a throwaway table just to see whether it succeeds. No
            // message box is shown here; a failure only lands in ExceptionMessage and returns
            // false, which lets QueryColumns check a command quietly.
            try
            {
                Connection.Open();
                OdbcDataAdapter data = new OdbcDataAdapter(sqlCommand, Connection);
                DataTable table = new DataTable();
                data.Fill(table);

                _exception_message = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                _exception_message = ex.Message;
                return false;
            }
            finally
            {
                Connection.Close();
            }
        }


        /// <summary>
        /// Vrací výsledek dotazu
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns></returns>
        public DataTable QueryResult(string sqlCommand)
        {
            DataTable table = new DataTable();

            // A blank or whitespace-only command returns a table with no columns and never touches
            // the connection. A null command throws at Trim, before the try block.
            if (sqlCommand.Trim() != string.Empty)
            {
                try
                {
                    Connection.Open();
                    OdbcDataAdapter data = new OdbcDataAdapter(sqlCommand, Connection);
                    data.Fill(table);

                    _exception_message = string.Empty;
                }
                catch (Exception ex)
                {
                    _exception_message = ex.Message;
                    // After the warning, the table is still returned as it stands, so callers
                    // always receive a DataTable.
                    System.Windows.Forms.MessageBox.Show(_exception_message, AccessExceptions.QueryResultException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    Connection.Close();
                }
            }

            return table;
        }


        /// <summary>
        /// Poskytuje seznam sloupců tabulky
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns></returns>
        public DataTable QueryColumns(string sqlCommand)
        {
            DataTable table = new DataTable();

            // A valid command is executed twice: once here to test it, and again below to read its
            // schema.
            if (TestQuery(sqlCommand))
            {
                try
                {
                    Connection.Open();
                    OdbcCommand command = new OdbcCommand(sqlCommand, Connection);
                    OdbcDataReader reader = command.ExecuteReader();

                    reader.Read();
                    // The schema table has one row per result column, including ColumnName and
                    // DataType, which GetColumnsList reads.
                    table = reader.GetSchemaTable();

                    _exception_message = string.Empty;
                }
                catch (Exception ex)
                {
                    _exception_message = ex.Message;
                    System.Windows.Forms.MessageBox.Show(_exception_message, AccessExceptions.QueryResultException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    Connection.Close();
                }
            }
            else
            {
                // When the test fails, callers get a table with the expected ColumnName and
                // DataType columns but no rows, so loops over it simply do nothing.
                table.Columns.Add(new DataColumn("ColumnName"));
                table.Columns.Add(new DataColumn("DataType"));
            }

            return table;
        }


        /// <summary>
        /// Vrací seznam dostupných tabulek ze zdrojového souboru databáze Access s informacemi o tabulkách
        /// </summary>
        /// <returns></returns>
        public ArrayList GetTableList()
        {
            ArrayList tables = new ArrayList();
            DataTable dt = new DataTable();

            try
            {
                Connection.Open();

                dt = _connection.GetSchema("Tables");

                // přidání jen uživatelských tabulek 
                foreach (DataRow row in dt.Select("TABLE_TYPE = 'TABLE'"))
                {
                    tables.Add(new TableInfo(row["TABLE_SCHEM"].ToString(), row["TABLE_NAME"].ToString()));
                }

                _exception_message = string.Empty;
            }
            catch (Exception ex)
            {
                _exception_message = ex.Message;
                // On failure the list returned is whatever was collected before the error,
                // possibly empty.
                System.Windows.Forms.MessageBox.Show("Nelze získat seznam tabulek ze zdrojového souboru databáze Access.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Connection.Close();
            }

            return tables;
        }


        /// <summary>
        /// Vrací seznam sloupců dané tabulky jako objekt ArrayList
        /// </summary>
        /// <param name="table_name"></param>
        /// <returns></returns>
        public ArrayList GetColumnsList(string table_name)
        {
            ArrayList cols = new ArrayList();

            // One ColumnInfo is created per schema row. A table with columns A and B yields two
            // entries that carry only the table and column names, and a failed query yields an
            // empty list.
            DataTable dataTable = QueryColumns(string.Format("SELECT * FROM {0}", table_name));
            foreach (DataRow row in dataTable.Rows)
            {
                cols.Add(new ColumnInfo(string.Empty, table_name, row["ColumnName"].ToString(), string.Empty));      
            }

            return cols;
        }

        #endregion

    }


    /// <summary>
    /// Chybové hlášky při práci s připojením k databázi Access
    /// </summary>
    public static class AccessExceptions
    {
        /// <summary>
        /// These texts are used as the captions of the warning boxes shown by Access.
        /// </summary>
        public static string OpenConnectionException = "Chyba při otevření připojení k souboru Access.";
        public static string CloseConnectionException = "Chyba při uzavření připojení k souboru Access.";
        public static string QueryResultException = "Chyba při čtení tabulky Access";
    }

}
