/*
 * Drives a migration run. Execute gathers the ticked plot ids from the current source and asks the
 * user about plots the target already holds. It then copies the rest on a BackgroundWorker while a
 * modal progress form is shown. From the Access source, each plot commits in its own transaction,
 * so earlier plots survive a later failure. From the Postgres source, each plot's Access database
 * is opened separately, but all plots share one transaction, so any error undoes the whole run.
 * Messages gather in _log and are shown after the worker completes and the target list is
 * reloaded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using Npgsql;

namespace dp
{
    /// <summary>
    /// Správa migrace dat ploch ze zdrojové databáze do databáze LBS cílové.
    /// </summary>
    public class DataMigration
    {
        private AcSourcePlotList _acSource;
        private PgSourcePlotList _pgSource;
        private PgTargetPlotList _pgTarget;
        private PgPhotoList _pgPhotoList;
        /// <summary>
        /// Loaded once in the constructor. It supplies the tables to import, the source SQL for
        /// each table, and the insert column and value strings.
        /// </summary>
        private ETLDefinition _etl;
        /// <summary>
        /// Decides which source list and which worker routine Execute uses; it starts as AC.
        /// </summary>
        private ESourceType _sourceType;
        private ArrayList _selectedPlots; // Zvolené plochy pro migraci.
        /// <summary>
        /// Lines appended in order by the worker and by WorkCompleted, then handed to FormLog.
        /// </summary>
        private ArrayList _log; // Zpráva o průběhu migrace.
        private FormImporting _frmImporting;
        private BackgroundWorker _worker;

        #region Gettres, Setters
        public AcSourcePlotList AcSource
        {
            get { return _acSource; }
            set { _acSource = value; }
        }

        public PgSourcePlotList PgSource
        {
            get { return _pgSource; }
            set { _pgSource = value; }
        }

        public PgTargetPlotList PgTarget
        {
            get { return _pgTarget; }
            set { _pgTarget = value; }
        }

        public PgPhotoList PgPhotoList
        {
            get { return _pgPhotoList; }
            set { _pgPhotoList = value; }
        }

        public ETLDefinition Etl
        {
            get { return _etl; }
            set { _etl = value; }
        }

        public ESourceType SourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }
        #endregion

        #region Konstruktory
        public DataMigration(DataGridView viewSourcePlotList, DataGridView viewTargetPlotList)
        {
            _pgTarget = new PgTargetPlotList(viewTargetPlotList);
            // Both source lists share this target instance, so the ConstainsPlot checks in
            // AcSource.SetState and in this class look at the same loaded target rows.
            _acSource = new AcSourcePlotList(viewSourcePlotList, _pgTarget);
            _pgSource = new PgSourcePlotList(viewSourcePlotList, _pgTarget);
            _etl = new ETLDefinition(ApplicationSettings.ETLConfigFilePath);
            // The ETL file is read only here, so a change to it takes effect only in a new
            // DataMigration.
            _etl.LoadFromFile();
            _sourceType = ESourceType.AC;
        }
        #endregion

        #region Executors
        /// <summary>
        /// Provede migraci dat ploch.
        /// </summary>
        public void Execute()
        {
            // Without a loaded target list, nothing happens and no message is shown.
            if (_pgTarget.Initialized)
            {
                // A new worker is created on each run, so handlers from an earlier run are not
                // attached twice.
                _worker = new BackgroundWorker();
                _worker.WorkerReportsProgress = true;
                _worker.RunWorkerCompleted += WorkCompleted;
                _worker.ProgressChanged += WorkProgress;

                _log = new ArrayList();
                if (SourceType == ESourceType.AC)
                {
                    _selectedPlots = _acSource.CheckedPlots();
                    // ReplacePlots runs on the UI thread before the worker starts, because it
                    // shows message boxes and changes _selectedPlots, which the worker then
                    // iterates.
                    ReplacePlots();
                    _worker.DoWork += AccessToPostgres;
                }
                else
                {
                    _selectedPlots = _pgSource.CheckedPlots();
                    ReplacePlots();
                    _worker.DoWork += PostgresToPostgres;
                }
                _frmImporting = new FormImporting();
                // The worker starts before ShowDialog. ShowDialog blocks here until WorkCompleted
                // closes the form, while its modal loop delivers ProgressChanged and
                // RunWorkerCompleted on the UI thread.
                _worker.RunWorkerAsync();
                _frmImporting.ShowDialog();
            }
        }

        /// <summary>
        /// U ploch, které cílová databáze již obsahuje, se uživatele zeptá na jejich nahrazení.
        /// Plochy, které nahradit nechce, vyřadí ze zvolených ploch.
        /// </summary>
        private void ReplacePlots()
        {
            // Removals are collected first and applied after the loop, because removing from an
            // ArrayList during foreach throws. Example: selected {1, 2, 3}, the target holds 2 and
            // 3, and the user answers No for 3, which leaves {1, 2}.
            ArrayList skippedPlots = new ArrayList();
            DialogResult answer;
            foreach (string plot_id in _selectedPlots)
            {
                if (_pgTarget.ConstainsPlot(plot_id))
                {
                    answer = MessageBox.Show(
                        string.Format("Cílová databáze již plochu {0} obsahuje. {1} Chcete plochu v databázi nahradit?", plot_id, Environment.NewLine),
                        string.Empty,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    // Any answer other than Yes keeps the existing plot and drops it from the run.
                    if (answer != DialogResult.Yes)
                    {
                        skippedPlots.Add(plot_id);
                    }
                }
            }
            foreach (string plot_id in skippedPlots)
            {
                _selectedPlots.Remove(plot_id);
            }
        }

        /// <summary>
        /// Přenese data vybraných ploch ze zdrojové databáze Access do schématu 'data' cílové databáze PostgreSQL.
        /// Řádky se převádějí dle předpisu ETL, každá plocha se vkládá ve vlastní transakci.
        /// </summary>
        private void AccessToPostgres(object sender, DoWorkEventArgs e)
        {
            ArrayList tables = _etl.GetTablesForImport();
            string sql_insert = string.Empty;

            // The target's own connection is opened here and used on the worker thread for every
            // command and transaction of the run.
            NpgsqlConnection pgcon = _pgTarget.Postgres.Connection;
            pgcon.Open();
            NpgsqlTransaction pgtra;

            // The connection is closed in the finally block, even when beginning or rolling back a
            // transaction throws.
            try
            {
                int iCount = 0;
                foreach (string plot_id in _selectedPlots)
                {
                    iCount++;
                    // Progress is the share of plots started so far. Example: with 3 plots the
                    // values are 33, 67 and 100 as each plot begins, so 100 is reported before the
                    // last plot is written.
                    int iProgress = Convert.ToInt32((100 * (Convert.ToDouble(iCount) / Convert.ToDouble(_selectedPlots.Count))));
                    _worker.ReportProgress(iProgress);
                    ReportStart(plot_id);
                    // Each plot gets its own transaction. A failure rolls back only that plot,
                    // including its delete, and the loop moves on to the next plot.
                    pgtra = pgcon.BeginTransaction();
                    try
                    {
                        // Není li plocha v cílové DB přidávám novou, jinak existující plochu nahradím,
                        // tedy nejprve smažu záznamy staré plochy.
                        if (_pgTarget.ConstainsPlot(plot_id))
                        {
                            // ConstainsPlot checks the target list as it was loaded before the
                            // run; the list is not reloaded between plots.
                            DeletePlot(plot_id, pgcon, pgtra);
                        }
                        foreach (string table in tables)
                        {
                            // The ETL source query for the table is wrapped and filtered to one
                            // plot by the configured pid column, with plot_id placed into the text
                            // as it stands.
                            string sql_select = string.Format("SELECT source.* FROM ({0}) AS source WHERE source.{1} = {2}",
                                _etl.GetSourceSql(table),
                                ApplicationSettings.AcSourceColPid,
                                plot_id);

                            // Every query on this path goes through the source list's Access
                            // connection.
                            DataTable dtRequest = _acSource.Access.QueryResult(sql_select);

                            int i = 0;
                            foreach (DataRow row in dtRequest.Rows)
                            {
                                sql_insert = string.Format("INSERT INTO {0}.{1} {2} VALUES {3}",
                                    ApplicationSettings.DataSchema,
                                    table,
                                    _etl.GetTargetColumnString(table),
                                    _etl.GetSourceValuesString(row, table, _pgTarget.Postgres, pgcon, pgtra));

                                // Each row is inserted with its own statement inside the plot's
                                // transaction. sql_insert keeps the last statement built, so
                                // ReportError can show it.
                                _pgTarget.Postgres.ExecuteNonQuery(sql_insert, pgcon, pgtra);
                                i++;
                            }
                            // One line per table with its inserted row count. It is logged before
                            // the commit, so it also appears for a plot that is later rolled back.
                            _log.Add(string.Format("Tabulka {0} vloženo: {1} řádků.", table, i));
                        }
                        pgtra.Commit();
                        ReportFinish(plot_id);
                    }
                    catch (Exception f)
                    {
                        pgtra.Rollback();
                        // Only this plot's failure is logged, and the loop continues with the next
                        // selected plot.
                        ReportError(sql_insert, f.Message);
                    }
                }
            }
            finally
            {
                pgcon.Close();
            }
        }

        /// <summary>
        /// Stáhne zvolené projekty a přenese data vybraných ploch z jejich databází Access do schématu 'data' cílové databáze PostgreSQL.
        /// Řádky se převádějí dle předpisu ETL, všechny plochy se vkládají v jedné transakci.
        /// </summary>
        private void PostgresToPostgres(object sender, DoWorkEventArgs e)
        {
            // Downloading runs before the target connection is opened. An exception here leaves
            // DoWork, and WorkCompleted reports it.
            this.PgSource.DownloadCheckedProjects();
            ArrayList tables = _etl.GetTablesForImport();
            NpgsqlConnection pgcon = _pgTarget.Postgres.Connection;
            string sql_insert = string.Empty;

            pgcon.Open();
            // One transaction spans all plots. The first error jumps to the catch, which ends the
            // loop and rolls back every delete and insert of the run.
            NpgsqlTransaction pgtra = pgcon.BeginTransaction();
            try
            {
                int iCount = 0;
                foreach (string plot_id in _selectedPlots)
                {
                    iCount++;
                    int iProgress = Convert.ToInt32((100 * (Convert.ToDouble(iCount) / Convert.ToDouble(_selectedPlots.Count))));
                    _worker.ReportProgress(iProgress);
                    ReportStart(plot_id);

                    // A separate Access connection for each plot, built from the connection string
                    // the Postgres source list returns for that pid.
                    Access access = new Access();
                    string connString = _pgSource.GetAccessForPid(plot_id);
                    access.SetConnection(connString);

                    // Není li plocha v cílové DB přidávám novou, jinak existující plochu nahradím,
                    // tedy nejprve smažu záznamy staré plochy.
                    if (_pgTarget.ConstainsPlot(plot_id))
                    {
                        DeletePlot(plot_id, pgcon, pgtra);
                    }

                    foreach (string table in tables)
                    {
                        int i = 0;

                        string sql_select = string.Format(
                            "SELECT source.* " +
                            "FROM ({0}) AS source " +
                            "WHERE source.{1} = {2}",
                            _etl.GetSourceSql(table),
                            ApplicationSettings.AcSourceColPid,
                            plot_id);

                        DataTable dtRequest = access.QueryResult(sql_select);

                        foreach (DataRow row in dtRequest.Rows)
                        {
                            sql_insert = string.Format("INSERT INTO {0}.{1} {2} VALUES {3}",
                                    ApplicationSettings.DataSchema,
                                    table,
                                    _etl.GetTargetColumnString(table),
                                    _etl.GetSourceValuesString(row, table, this._pgTarget.Postgres, pgcon, pgtra));

                            _pgTarget.Postgres.ExecuteNonQuery(sql_insert, pgcon, pgtra);
                            i++;
                        }
                        _log.Add(string.Format("Tabulka {0} vloženo: {1} řádků.", table, i));
                    }
                }
                // The commit comes only after every plot is done. ReportFinish gets an empty id
                // because the whole run finishes at once.
                pgtra.Commit();
                ReportFinish(string.Empty);
            }
            catch (Exception f)
            {
                pgtra.Rollback();
                ReportError(sql_insert, f.Message);
            }
            finally
            {
                pgcon.Close();
            }
        }

        /// <summary>
        /// Smaže plochu z databáze.
        /// </summary>
        private void DeletePlot(string plot_id, NpgsqlConnection connection, NpgsqlTransaction transaction)
        {
            // Runs on the caller's connection and transaction, so the delete is undone together
            // with the inserts if that transaction rolls back.
            using (NpgsqlCommand command = new NpgsqlCommand(
                string.Format("DELETE FROM {0}.{1} WHERE {2} = {3}",
                ApplicationSettings.DataSchema,
                ApplicationSettings.PgTargetPlotTable,
                ApplicationSettings.PgTargetColPid,
                plot_id),
                connection,
                transaction))
            {
                command.ExecuteNonQuery();
            }
            _log.Add(string.Format("Smazány záznamy plochy {0} {1}", plot_id, Environment.NewLine));
        }
        #endregion


        #region Logging
        // Reportuje zahájení importu plochy.
        private void ReportStart(string plot_id)
        {
            _log.Add(string.Format("__________________________________________________________________"));
            _log.Add(string.Format("Zahájen import plochy {0} {1}", plot_id, Environment.NewLine));
        }

        // Reportuje ukončení importu plochy.
        private void ReportFinish(string plot_id)
        {
            _log.Add(string.Format("{0}", Environment.NewLine));
            _log.Add(string.Format("__________________________________________________________________"));
            _log.Add(string.Format("Import plochy {0} do databáze byl úspěšně ukončen. {1}", plot_id, Environment.NewLine));
        }

        // Reportuje chybu při importu plochy.
        private void ReportError(string sql_insert, string message)
        {
            // Used both for a failed plot and for an exception that left the worker. It logs the
            // statement, the message and a line saying that the import was not done.
            _log.Add(string.Format("Chyba při vkládání: {0} {1} {2}", sql_insert, Environment.NewLine, message));
            _log.Add(string.Format("{0}", Environment.NewLine));
            _log.Add(string.Format("__________________________________________________________________"));
            _log.Add(string.Format("Import ploch do datábáze nebyl proveden. {0}", Environment.NewLine));
        }

        /// <summary>
        /// Vyvolá se v případě dokončení procesu migrace.
        /// </summary>
        private void WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the worker ends. Closing the progress form lets
            // ShowDialog in Execute return.
            _frmImporting.SetProgress(100);
            _frmImporting.Close();
            // An exception that left the work (the target not opening, a download failing) goes
            // into the log, so the user sees that nothing was imported.
            if (e.Error != null)
            {
                ReportError(string.Empty, e.Error.Message);
            }
            // The target list is reloaded from the database, so its grid and later ConstainsPlot
            // checks include the imported plots.
            _pgTarget.Refresh();
            FormLog flog = new FormLog(_log);
            flog.ShowDialog();
        }

        /// <summary>
        /// Vyvolá se v případě změny příslušných událostí migrace.
        /// </summary>
        private void WorkProgress(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread for each ReportProgress call made by the worker.
            _frmImporting.SetProgress(e.ProgressPercentage);
        }
        #endregion
    }
}
