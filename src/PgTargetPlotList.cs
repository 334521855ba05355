/*
 * Loads the plot list from the target PostgreSQL database into a DataTable, binds it to a
 * DataGridView and deletes the selected plot. ReadPlotListFromDb must succeed before FillView
 * shows anything, because FillView checks the _initialized flag that only a successful read sets.
 * The connection comes from the Npg held in Postgres, and the query comes from SelectCommand,
 * which starts as ApplicationSettings.PgTargetPlotListQuery.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Npgsql;

namespace dp
{
    public class PgTargetPlotList : PlotList
    {
        public string SelectCommand { get { return _selectCommand; } set { _selectCommand = value; } }
        public Npg Postgres { get { return _postgres; } set { _postgres = value; } }  

        private Npg _postgres;
        private string _selectCommand;

        public event PgTargetPlotListChange RaiseChange;

        public PgTargetPlotList(DataGridView view)
        {
            _view = view;
            _postgres = new Npg();
            _selectCommand = ApplicationSettings.PgTargetPlotListQuery;
            _plots = new DataTable();
            _initialized = false;

            // Subscribing OnChange here keeps RaiseChange non-null, so ReadPlotListFromDb can
            // raise it without a null check.
            RaiseChange += new PgTargetPlotListChange(OnChange);
        }

        public override void ReadPlotListFromDb()
        {
            // A fresh table on each call drops the rows of an earlier load, even when the fill
            // then fails.
            _plots = new DataTable();
            try
            {
                NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(_selectCommand, _postgres.Connection);
                adapter.Fill(_plots);
                _initialized = true;
                RaiseChange();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Nelze načíst seznam ploch z databáze PostgreSQL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _initialized = false;
                // Unbinding the grid stops it from showing rows from an earlier successful load.
                _view.DataSource = null;
            }
        }

        public override void FillView()
        {
            if (_initialized)
            {
                // The query result must contain columns named p_id and p_name; the grid's column
                // indexer returns null for a missing name, and the next property access then
                // throws.
                _view.DataSource = _plots;
                _view.Columns["p_id"].HeaderText = ApplicationSettings.PgTargetColPidDescription;
                _view.Columns["p_id"].ReadOnly = true;
                _view.Columns["p_name"].HeaderText = ApplicationSettings.PgTargetColPNameDescription;
                _view.Columns["p_name"].ReadOnly = true;
            }
        }

        public void DeleteSelectedPlot()
        {
            string p_id = SelectedPlotId();

            if (p_id != string.Empty)
            {
                NpgsqlConnection conn = _postgres.Connection;
                // The connection is opened here and closed in finally, so it is released whether
                // the delete commits or rolls back.
                conn.Open();
                NpgsqlTransaction transaction = conn.BeginTransaction();

                try
                {
                    // Single quotes in the id are doubled for the SQL literal, so 1'2 is written
                    // as '1''2'.
                    string d_plot = string.Format("DELETE FROM {0}.{1} WHERE {2}='{3}'", ApplicationSettings.DataSchema, ApplicationSettings.PgTargetPlotTable, ApplicationSettings.PgTargetColPid, p_id.Replace("'", "''"));
                    _postgres.ExecuteNonQuery(d_plot, conn, transaction);
                    transaction.Commit();
                    Refresh();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, "Chyba při mazání záznamů inventarizační plochy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    transaction.Rollback();
                }
                finally { conn.Close(); }
            }
            else 
                MessageBox.Show("Není vybrána žádná plocha ke smazání.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void OnChange()
        {
            //empty delegate method
        }
    }
}
