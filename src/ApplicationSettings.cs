/*
 * Holds process-wide settings in static fields: connection details for a PostgreSQL target and an
 * Access source, schema, role, table and column names, and the SQL text built from those names.
 * Initialize runs at startup. It reads dp.conf next to the executable through Load, or writes the
 * current defaults through Save when the file is absent. It then builds the queries, creates the
 * conf and data folders and writes an empty ETL XML file if the selected one is missing. The Set*
 * methods refill shared ArrayLists from an open connection and then append any configured names
 * that the database did not return. Connection candidates are kept as semicolon-joined strings and
 * split only when read.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Imaging;
using System.Data;
using System.IO;
using System.Drawing;
namespace dp
{
    /// <summary>
    /// Uchovává a spravuje globaální aplikační nastavení.
    /// </summary>
    public static class ApplicationSettings
    {
        #region Informace o aplikaci
        public static string ApplicationName = "Migrace dat pozemního šetření NIL";
        public static string ApplicationVersion = "1.03";
        public static string ReleaseDate = "3.5.2014";
        public static string ApplicationAuthor = "Karel Horák";
        #endregion

        #region Variables
        /// <summary>
        /// Resolved from the executable's folder rather than the working directory, so Load and
        /// Save always use the same file wherever the process was started.
        /// </summary>
        private static string ApplicationSettingsPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "dp.conf");
        public static string HelpFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DPHelp.chm");
        /// <summary>
        /// Initialize recomputes both folders with the same values and creates them if they do not
        /// exist.
        /// </summary>
        private static string _dataFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "data");
        private static string _confFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "conf");

        /// <summary>
        /// Holds only a file name; ETLConfigFilePath joins it with ConfFolder. Save persists it and
        /// Load restores it, so the ETL file selection survives restarts.
        /// </summary>
        private static string _configFileName = "dp.xml";

        /// <summary>
        /// ETLConfigFileNameList returns this same instance, so a list a caller obtained earlier
        /// shows the contents of the latest SetEtlConfigFileList call.
        /// </summary>
        private static ArrayList _etlConfigFileNameList = new ArrayList();

        #region Npg Init
        public static string NpgServerIP = "127.0.0.1";
        private static string _NpgServerIPList = "127.0.0.1";
        public static string NpgServerPort = "5432";
        private static string _NpgServerPortList = "5432";
        public static string NpgDatabaseName = "DP";
        private static string _NpgDatabaseNameList = "DP";
        public static string NpgUid = "postgres";
        private static string _NpgUidList = "postgres";
        /// <summary>
        /// Neither Save nor Load touches the password, so it lasts only for the running process.
        /// </summary>
        public static string NpgPsw = string.Empty;
        #endregion

        #region Variables PgTarget
        /// <summary>
        /// DataSchema qualifies the plot and photo tables in the generated SQL, and
        /// ManagementSchema qualifies the metadata tables. SetSchemaList appends all three names if
        /// the database did not return them.
        /// </summary>
        public static string DataSchema = "nfi_data";
        public static string LookupSchema = "lookup_tables";
        public static string ManagementSchema = "stage";
        public static ArrayList SchemaList = new ArrayList();
        /// <summary>
        /// All three roles default to the same name. SetRoleList checks Contains before each
        /// append, so with these defaults RoleList gains at most one extra entry.
        /// </summary>
        public static string AdmRole = "postgres";
        public static string RWRole = "postgres";
        public static string RRole = "postgres";
        public static ArrayList RoleList = new ArrayList();
        /// <summary>
        /// Plot table and its id and name columns. InitializeQuery puts these names into
        /// PgTargetPlotListQuery, and SetPgTargetTables and SetPgTargetColList make sure they
        /// appear in their lists.
        /// </summary>
        public static string PgTargetPlotTable = "plot";
        public static string PgTargetColPid = "id_plot";
        public static string PgTargetColPName = "pname";
        /// <summary>
        /// The description texts are neither saved nor loaded, so they always keep these initial
        /// values.
        /// </summary>
        public static string PgTargetColPidDescription = "Identifikační číslo inventarizační plochy";
        public static string PgTargetColPNameDescription = "Jméno inventarizační plochy";
        public static ArrayList PgTargetTables = new ArrayList();
        public static ArrayList PgTargetColList = new ArrayList();
        /// <summary>
        /// Photo table, its plot-id column and the column holding the large-object OID.
        /// PgSoilPhotoListQuery and the UPDATE statements in PgPhotoList both use these names.
        /// </summary>
        public static string PgPhotoTable = "soil";
        public static string PgPhotoColPid = "id_plot";
        public static string PgPhotoColData = "sond_photo";
        #endregion

        #region Variables AcSource
        /// <summary>
        /// Only the Access plot table and its two column names are persisted. Driver, database
        /// name, user and password keep their in-memory values.
        /// </summary>
        public static string AcsDriver = "{Microsoft Access Driver (*.mdb)}";
        public static string AcsName = string.Empty;
        public static string AcsUid = "Admin";
        public static string AcsPsw = string.Empty;
        public static string AcSourcePlotTable = "plot";
        public static string AcSourceColPid = "id_plot";
        public static string AcSourceColPName = "pname";
        public static string AcSourceColPidDescription = "Identifikační číslo inventarizační plochy";
        public static string AcSourceColPNameDesription = "Jméno inventarizační plochy";
        public static ArrayList AcSourceTables = new ArrayList();
        public static ArrayList AcSourceColList = new ArrayList();
        #endregion

        #region SQL
        /// <summary>
        /// These stay empty until InitializeQuery runs, so reading them before Initialize or Load
        /// yields empty SQL text.
        /// </summary>
        public static string AcSourcePlotListQuery = string.Empty;
        public static string PgTargetPlotListQuery = string.Empty;
        public static string PgSoilPhotoListQuery = string.Empty;
        public static string PgSourcePlotListQuery = string.Empty;
        /// <summary>
        /// Puts the currently configured identifiers into fixed SQL templates with string.Format.
        /// It must run again after any of those names change, or the queries keep the old names.
        /// Example with the defaults: PgTargetPlotListQuery becomes SELECT id_plot AS p_id, pname
        /// AS p_name FROM nfi_data.plot ORDER BY id_plot; (padding spaces aside).
        /// </summary>
        private static void InitializeQuery()
        {
            // The p_id and p_name aliases give readers fixed column names whatever the configured
            // column names are. Placeholder {0} appears twice, so the list is ordered by the id
            // column.
            AcSourcePlotListQuery =
                string.Format(
                "SELECT " +
                "{0}            AS p_id, " +
                "{1}            AS p_name " +
                "FROM {2} " +
                "ORDER BY {0};",
                AcSourceColPid,
                AcSourceColPName,
                AcSourcePlotTable);

            PgTargetPlotListQuery =
                string.Format(
                "SELECT " +
                "{0}            AS p_id, " +
                "{1}            AS p_name " +
                "FROM {2}.{3} " +
                "ORDER BY {0};",
                PgTargetColPid,
                PgTargetColPName,
                DataSchema,
                PgTargetPlotTable);

            // coalesce turns a NULL photo reference into 0, so photo_data always holds a number.
            // PgPhotoList treats 0 as "no photo".
            PgSoilPhotoListQuery =
                string.Format(
                " SELECT " +
                " {0}                         AS p_id, " +
                " coalesce ({1}, 0)           AS photo_data " +
                " FROM {2}.{3}" +
                " ORDER BY {0};",
                PgPhotoColPid,
                PgPhotoColData,
                DataSchema,
                PgPhotoTable);

            // Only the schema is configurable here; table and column names are fixed. WHERE
            // p.data_validity keeps rows whose flag is true. The LEFT JOIN keeps plots without a
            // matching batch, and their b_ columns come back NULL.
            PgSourcePlotListQuery =
                string.Format(
                "SELECT " +
                "p.id_plot                   AS p_id, " +
                "p.pname                     AS p_name, " +
                "p.id_batch                  AS b_id, " +
                "b.project_file              AS b_project_file, " +
                "b.binary_data               AS b_oid " +
                "FROM {0}.plot_metadata           AS p " +
                "LEFT JOIN {0}.batch_metadata     AS b " +
                "ON p.id_batch = b.id " +
                "WHERE p.data_validity " +
                "ORDER BY p.id_plot; ",
                ManagementSchema);
        }
        #endregion

        #endregion

        #region Initialization
        /// <summary>
        /// Call before reading queries or folder paths. On a first run the defaults are written to
        /// dp.conf, so the next start takes the Load branch.
        /// </summary>
        public static void Initialize()
        {
            if (File.Exists(ApplicationSettingsPath))
            {
                // Load calls InitializeQuery itself, so only the other branch needs the explicit
                // call.
                Load();
            }
            else
            {
                // Save runs first so that dp.conf exists afterwards. InitializeQuery then builds
                // the SQL from the in-memory defaults, because Load was skipped.
                Save();
                InitializeQuery();
            }

            _confFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "conf");
            _dataFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "data");

            if (!Directory.Exists(_confFolder))
            {
                Directory.CreateDirectory(_confFolder);
            }

            if (!Directory.Exists(_dataFolder))
            {
                Directory.CreateDirectory(_dataFolder);
            }

            // After Load, ETLConfigFilePath reflects the stored file name. If that file was
            // removed, an empty ETL file of the same name is created in the conf folder.
            if (!File.Exists(ETLConfigFilePath))
            {
                CreateEmptyEtlFile(ETLConfigFilePath);
            }
        }

        /// <summary>
        /// The setter keeps only the file-name part. For example, assigning C:\x\a.xml makes the
        /// getter return ConfFolder combined with a.xml, so the path always points into the conf
        /// folder.
        /// </summary>
        public static string ETLConfigFilePath
        {
            get
            {
                return Path.Combine(ConfFolder, ApplicationSettings.ETLConfigFileName);
            }

            set
            {
                ApplicationSettings.ETLConfigFileName = Path.GetFileName(value);
            }
        }

        public static string ETLConfigFileName
        {
            get
            {
                return _configFileName;
            }

            set
            {
                _configFileName = value;
            }
        }

        public static ArrayList ETLConfigFileNameList
        {
            get
            {
                return _etlConfigFileNameList;
            }
        }

        /// <summary>
        /// Replaces the list with the names of the *.xml files directly in ConfFolder. If the
        /// folder is missing, the list ends up empty. If enumeration throws, a message box shows
        /// the error and the list is emptied.
        /// </summary>
        public static void SetEtlConfigFileList()
        {
            string[] etlFiles = new string[0];
            try { if (Directory.Exists(ConfFolder)) { etlFiles = Directory.GetFiles(ConfFolder, "*.xml"); } }
            catch (Exception e) { MessageBox.Show(e.Message); }

            // Clearing comes after the lookup, so the list is replaced even when the lookup found
            // nothing or failed.
            ApplicationSettings.ETLConfigFileNameList.Clear();

            foreach (string file in etlFiles)
            {
                ApplicationSettings.ETLConfigFileNameList.Add(Path.GetFileName(file));
            }
        }

        public static string ConfFolder
        {
            get
            {
                return _confFolder;
            }
        }

        public static string DataFolder
        {
            get
            {
                return _dataFolder;
            }
        }

        /// <summary>
        /// Builds a DataSet named etl with an empty tables table and an empty columns table and
        /// writes it to path. WriteXml is called without a schema mode, so only row data is
        /// written. With no rows, the file holds little beyond the root element.
        /// </summary>
        private static void CreateEmptyEtlFile(string path)
        {
            DataSet doc = new DataSet("etl");

            DataTable tables = new DataTable("tables");
            tables.Columns.Add(new DataColumn("schema", System.Type.GetType("System.String")));
            tables.Columns.Add(new DataColumn("table", System.Type.GetType("System.String")));
            tables.Columns.Add(new DataColumn("source", System.Type.GetType("System.String")));
            tables.Columns.Add(new DataColumn("import", System.Type.GetType("System.String")));
            tables.Columns.Add(new DataColumn("level", System.Type.GetType("System.String")));
            tables.Columns.Add(new DataColumn("order", System.Type.GetType("System.String")));

            DataTable columns = new DataTable("columns");
            columns.Columns.Add(new DataColumn("schema", System.Type.GetType("System.String")));
            columns.Columns.Add(new DataColumn("table", System.Type.GetType("System.String")));
            columns.Columns.Add(new DataColumn("target_caption", System.Type.GetType("System.String")));
            columns.Columns.Add(new DataColumn("target", System.Type.GetType("System.String")));
            columns.Columns.Add(new DataColumn("source", System.Type.GetType("System.String")));

            doc.Tables.Add(tables);
            doc.Tables.Add(columns);

            try
            {
                doc.WriteXml(path);
            }
            catch (Exception e)
            {
                // A write failure only shows a warning, and Initialize carries on without the
                // file.
                System.Windows.Forms.MessageBox.Show(e.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Npg var getter
        /// <summary>
        /// Připravený ArrayList naplními IP adresami PostgreSQL serverů definovaných v dp.conf
        /// </summary>
        public static ArrayList NpgServerIPList
        {
            // Each read splits the stored string into a new ArrayList, so editing the returned
            // list does not change the stored value. Split keeps empty parts: an empty string
            // gives one empty entry, and "a;;b" gives three entries.
            get
            {
                ArrayList outArray = new ArrayList();
                string[] npgList = _NpgServerIPList.Split(';');
                foreach (string val in npgList)
                {
                    outArray.Add(val);
                }
                return outArray;
            }
        }

        /// <summary>
        /// Appends without checking for duplicates, so adding an existing value twice lists it
        /// twice. The value reaches dp.conf only when Save is called.
        /// </summary>
        public static void AddNpgServerIP(string val)
        {
            _NpgServerIPList = _NpgServerIPList + ";" + val;
        }

        /// <summary>
        /// Připravený ArrayList naplními čísly portů PostgreSQL serverů definovaných v dp.conf
        /// </summary>
        public static ArrayList NpgServerPortList
        {
            // Works like NpgServerIPList, on the port history. The database-name and user lists
            // below follow the same pattern.
            get
            {
                ArrayList outArray = new ArrayList();
                string[] npgList = _NpgServerPortList.Split(';');
                foreach (string val in npgList)
                {
                    outArray.Add(val);
                }
                return outArray;
            }
        }

        public static void AddNpgServerPort(string val)
        {
            _NpgServerPortList = _NpgServerPortList + ";" + val;
        }

        /// <summary>
        /// Připravený ArrayList naplními jmény databází definovaných v dp.conf
        /// </summary>
        public static ArrayList NpgDatabaseNameList
        {
            get
            {
                ArrayList outArray = new ArrayList();
                string[] npgList = _NpgDatabaseNameList.Split(';');
                foreach (string val in npgList)
                {
                    outArray.Add(val);
                }
                return outArray;
            }
        }

        public static void AddNpgDatabaseName(string val)
        {
            _NpgDatabaseNameList = _NpgDatabaseNameList + ";" + val;
        }

        /// <summary>
        /// Připravený ArrayList naplními přihlašovacími jmény definovanými v dp.conf
        /// </summary>
        public static ArrayList NpgUidList
        {
            get
            {
                ArrayList outArray = new ArrayList();
                string[] npgList = _NpgUidList.Split(';');
                foreach (string val in npgList)
                {
                    outArray.Add(val);
                }
                return outArray;
            }
        }

        public static void AddNpgUid(string val)
        {
            _NpgUidList = _NpgUidList + ";" + val;
        }
        #endregion

        #region PG Target control
        /// <summary>
        /// Uloží do pole ApplicationSettings.SchemaList jména schémat v dané 
        /// PostgreSQL databázi.
        /// </summary>
        public static void SetSchemaList(Npg pg_target)
        {
            // The list is cleared first. Without an initialized connection it then holds only the
            // three configured schemas.
            ApplicationSettings.SchemaList.Clear();
            if (pg_target.Initialized)
            {
                DataTable schemas = pg_target.GetSchemaNames();
                foreach (DataRow row in schemas.Rows)
                {
                    // The names are added as they come from the "schema_name" column, as the raw
                    // cell objects.
                    ApplicationSettings.SchemaList.Add(row["schema_name"]);
                }
            }
            // Configured names are appended only if missing, so database order comes first.
            // Example: if the database returns neither of the defaults, the list ends with
            // nfi_data, lookup_tables, stage.
            if (!ApplicationSettings.SchemaList.Contains(ApplicationSettings.DataSchema)) { ApplicationSettings.SchemaList.Add(ApplicationSettings.DataSchema); }
            if (!ApplicationSettings.SchemaList.Contains(ApplicationSettings.LookupSchema)) { ApplicationSettings.SchemaList.Add(ApplicationSettings.LookupSchema); }
            if (!ApplicationSettings.SchemaList.Contains(ApplicationSettings.ManagementSchema)) { ApplicationSettings.SchemaList.Add(ApplicationSettings.ManagementSchema); }
        }

        /// <summary>
        /// Uloží do pole ApplicationSettings.RoleList jména rolí databázové databázi.
        /// </summary>
        public static void SetRoleList(Npg pg_target)
        {
            ApplicationSettings.RoleList.Clear();
            if (pg_target.Initialized)
            {
                // Role names come from the groname column of the result, as raw cell objects, in
                // the order the query returned them.
                DataTable roles = pg_target.GetUserGroups();
                foreach (DataRow row in roles.Rows)
                {
                    ApplicationSettings.RoleList.Add(row["groname"]);
                }
            }
            if (!ApplicationSettings.RoleList.Contains(ApplicationSettings.AdmRole)) { ApplicationSettings.RoleList.Add(ApplicationSettings.AdmRole); }
            if (!ApplicationSettings.RoleList.Contains(ApplicationSettings.RWRole)) { ApplicationSettings.RoleList.Add(ApplicationSettings.RWRole); }
            if (!ApplicationSettings.RoleList.Contains(ApplicationSettings.RRole)) { ApplicationSettings.RoleList.Add(ApplicationSettings.RRole); }
        }

        /// <summary>
        /// Uloží do pole ApplicationSettings.PgTargetTables všechny tabulky 
        /// ve schématu uloženém v proměnné schema.
        /// </summary>
        public static void SetPgTargetTables(Npg pg_target, string schema)
        {
            ApplicationSettings.PgTargetTables.Clear();
            if (pg_target.Initialized)
            {
                ArrayList tables = pg_target.GetTableList(schema);
                // foreach casts each element to TableInfo, so a list holding anything else throws
                // InvalidCastException here.
                foreach (TableInfo table in tables)
                {
                    ApplicationSettings.PgTargetTables.Add(table.Name);
                }
            }
            // The configured plot table is always present afterwards, even when the schema has no
            // tables or no connection exists.
            if (!ApplicationSettings.PgTargetTables.Contains(ApplicationSettings.PgTargetPlotTable)) { ApplicationSettings.PgTargetTables.Add(ApplicationSettings.PgTargetPlotTable); }
        }

        /// <summary>
        /// Uloží do pole ApplicationSettings.PgTargetColList všechny sloupce v tabulce
        /// uložené v proměnné table ve schématu uloženém v proměnné schema.
        /// </summary>
        public static void SetPgTargetColList(Npg pg_target, string schema, string table)
        {
            ApplicationSettings.PgTargetColList.Clear();
            if (pg_target.Initialized)
            {
                // Each element is cast to ColumnInfo, and only its Name is stored.
                ArrayList cols = pg_target.GetColumnsList(schema, table);
                foreach (ColumnInfo col in cols)
                {
                    ApplicationSettings.PgTargetColList.Add(col.Name);
                }
            }
            // The id and name columns are appended if missing, so a later selection can still show
            // the configured names.
            if (!ApplicationSettings.PgTargetColList.Contains(ApplicationSettings.PgTargetColPid)) { ApplicationSettings.PgTargetColList.Add(ApplicationSettings.PgTargetColPid); }
            if (!ApplicationSettings.PgTargetColList.Contains(ApplicationSettings.PgTargetColPName)) { ApplicationSettings.PgTargetColList.Add(ApplicationSettings.PgTargetColPName); }
        }
        #endregion

        #region ACS Source control
        /// <summary>
        /// Uloží do pole ApplicationSettings.AcSourceTables všechny
        /// tabulky v databázi.
        /// </summary>
        public static void SetAcSourceTables(Access ac_source)
        {
            ApplicationSettings.AcSourceTables.Clear();
            if (ac_source.Initialized)
            {
                // Unlike the PostgreSQL variant, the Access table list takes no schema.
                ArrayList tables = ac_source.GetTableList();
                foreach (TableInfo table in tables)
                {
                    ApplicationSettings.AcSourceTables.Add(table.Name);
                }
            }
            if (!ApplicationSettings.AcSourceTables.Contains(ApplicationSettings.AcSourcePlotTable)) { ApplicationSettings.AcSourceTables.Add(ApplicationSettings.AcSourcePlotTable); }
        }

        /// <summary>
        /// Uloží do pole ApplicationSettings.AcSourceColList všechny
        /// sloupce v tabulce uložené v proměnné table.
        /// </summary>
        public static void SetAcSourceColList(Access ac_source, string table)
        {
            ApplicationSettings.AcSourceColList.Clear();
            if (ac_source.Initialized)
            {
                ArrayList cols = ac_source.GetColumnsList(table);
                foreach (ColumnInfo col in cols)
                {
                    ApplicationSettings.AcSourceColList.Add(col.Name);
                }
            }
            // Same guarantee as for the PostgreSQL columns: the configured id and name columns are
            // always listed.
            if (!ApplicationSettings.AcSourceColList.Contains(ApplicationSettings.AcSourceColPid)) { ApplicationSettings.AcSourceColList.Add(ApplicationSettings.AcSourceColPid); }
            if (!ApplicationSettings.AcSourceColList.Contains(ApplicationSettings.AcSourceColPName)) { ApplicationSettings.AcSourceColList.Add(ApplicationSettings.AcSourceColPName); }
        }
        #endregion

        /// <summary>
        /// Načítá a ukládá konfiguraci aplikace ze souboru dp.conf
        /// </summary>
        #region Load and Save config file
        public static void Load()
        {
            // Each setting is found with Select on its attribute name, and the first match is
            // used. If an attribute is missing, Select returns an empty array and [0] throws, so a
            // warning appears. Fields assigned before that point keep the loaded values, and later
            // ones keep their previous values. InitializeQuery runs in every case, so the queries
            // use whatever mix results.
            DataSet conf = new DataSet("conf");
            DataTable tbl = new DataTable("ApplicationSettings");
            try
            {
                // ReadXml infers the tables from the file. If no ApplicationSettings table exists,
                // tbl becomes null and the next line throws into the catch below.
                conf.ReadXml(ApplicationSettingsPath);
                tbl = conf.Tables["ApplicationSettings"];
                // The key text must match the spelling Save writes exactly, or Select finds no
                // row.
                _configFileName = tbl.Select("attribute = 'ETLConfingFile'")[0]["value"].ToString();

                NpgServerIP = tbl.Select("attribute = 'NpgServerIP'")[0]["value"].ToString();
                _NpgServerIPList = tbl.Select("attribute = 'NpgServerIPList'")[0]["value"].ToString();
                NpgServerPort = tbl.Select("attribute = 'NpgServerPort'")[0]["value"].ToString();
                _NpgServerPortList = tbl.Select("attribute = 'NpgServerPortList'")[0]["value"].ToString();
                NpgDatabaseName = tbl.Select("attribute = 'NpgDatabaseName'")[0]["value"].ToString();
                _NpgDatabaseNameList = tbl.Select("attribute = 'NpgDatabaseNameList'")[0]["value"].ToString();
                NpgUid = tbl.Select("attribute = 'NpgUid'")[0]["value"].ToString();
                _NpgUidList = tbl.Select("attribute = 'NpgUidList'")[0]["value"].ToString();

                DataSchema = tbl.Select("attribute = 'DataSchema'")[0]["value"].ToString();
                LookupSchema = tbl.Select("attribute = 'LookupSchema'")[0]["value"].ToString();
                ManagementSchema = tbl.Select("attribute = 'ManagementSchema'")[0]["value"].ToString();
                AdmRole = tbl.Select("attribute = 'AdmRole'")[0]["value"].ToString();
                RWRole = tbl.Select("attribute = 'RWRole'")[0]["value"].ToString();
                RRole = tbl.Select("attribute = 'RRole'")[0]["value"].ToString();

                PgTargetPlotTable = tbl.Select("attribute = 'PgTargetPlotTable'")[0]["value"].ToString();
                PgTargetColPid = tbl.Select("attribute = 'PgTargetColPid'")[0]["value"].ToString();
                PgTargetColPName = tbl.Select("attribute = 'PgTargetColPName'")[0]["value"].ToString();
                PgPhotoTable = tbl.Select("attribute = 'PgPhotoTable'")[0]["value"].ToString();
                PgPhotoColPid = tbl.Select("attribute = 'PgPhotoColPid'")[0]["value"].ToString();
                PgPhotoColData = tbl.Select("attribute = 'PgPhotoColData'")[0]["value"].ToString();

                AcSourcePlotTable = tbl.Select("attribute = 'AcSourcePlotTable'")[0]["value"].ToString();
                AcSourceColPid = tbl.Select("attribute = 'AcSourceColPid'")[0]["value"].ToString();
                AcSourceColPName = tbl.Select("attribute = 'AcSourceColPName'")[0]["value"].ToString();
            }
            catch
            {
                MessageBox.Show("Načtení konfigurace aplikace se nepodařilo.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            InitializeQuery();
        }

        /// <summary>
        /// Writes every persisted setting as one attribute/value row of strings. Load reads values
        /// by attribute name, so row order does not matter. Anything not listed here, such as the
        /// password, descriptions or Access connection parts, is not saved.
        /// </summary>
        public static void Save()
        {
            DataSet conf = new DataSet("conf");

            DataTable tbl = new DataTable("ApplicationSettings");
            tbl.Columns.Add(new DataColumn("attribute", System.Type.GetType("System.String")));
            tbl.Columns.Add(new DataColumn("value", System.Type.GetType("System.String")));
            DataRow newRow = tbl.NewRow();

            newRow["attribute"] = "ETLConfingFile";
            newRow["value"] = _configFileName;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgServerIP";
            newRow["value"] = NpgServerIP;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgServerIPList";
            newRow["value"] = _NpgServerIPList;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgServerPort";
            newRow["value"] = NpgServerPort;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgServerPortList";
            newRow["value"] = _NpgServerPortList;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgDatabaseName";
            newRow["value"] = NpgDatabaseName;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgDatabaseNameList";
            newRow["value"] = _NpgDatabaseNameList;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgUid";
            newRow["value"] = NpgUid;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "NpgUidList";
            newRow["value"] = _NpgUidList;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "DataSchema";
            newRow["value"] = DataSchema;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "LookupSchema";
            newRow["value"] = LookupSchema;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "ManagementSchema";
            newRow["value"] = ManagementSchema;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "AdmRole";
            newRow["value"] = AdmRole;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "RWRole";
            newRow["value"] = RWRole;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "RRole";
            newRow["value"] = RRole;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "PgTargetPlotTable";
            newRow["value"] = PgTargetPlotTable;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "PgTargetColPid";
            newRow["value"] = PgTargetColPid;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "PgTargetColPName";
            newRow["value"] = PgTargetColPName;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "PgPhotoTable";
            newRow["value"] = PgPhotoTable;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "PgPhotoColPid";
            newRow["value"] = PgPhotoColPid;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "PgPhotoColData";
            newRow["value"] = PgPhotoColData;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "AcSourcePlotTable";
            newRow["value"] = AcSourcePlotTable;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "AcSourceColPid";
            newRow["value"] = AcSourceColPid;
            tbl.Rows.Add(newRow);

            newRow = tbl.NewRow();
            newRow["attribute"] = "AcSourceColPName";
            newRow["value"] = AcSourceColPName;
            tbl.Rows.Add(newRow);

            try
            {
                // The table is written as data only. Load can read it back because ReadXml infers
                // a table named ApplicationSettings from the repeated row elements.
                tbl.WriteXml(ApplicationSettingsPath);
            }
            catch
            {
                // A failure only warns. The in-memory values stay in effect for this run.
                MessageBox.Show("Uložení konfigurace aplikace se nepodařilo.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Uloží obrazovku formuláře do obrázku formátu PNG
        /// </summary>
        public static void FormToPng(Form form)
        {
            // Draws the form at its current size into a bitmap, which using disposes afterwards.
            // The file name is the form's Name plus .png as a relative path, so it lands in the
            // working directory, and Bitmap.Save overwrites an existing file of that name.
            using (Bitmap bmp = new Bitmap(form.Width, form.Height))
            {
                form.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, form.Width, form.Height));
                bmp.Save(string.Format("{0}.png", form.Name), ImageFormat.Png);
            }
        }
    }
}
