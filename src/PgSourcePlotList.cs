/*
 * Loads a list of source plots from PostgreSQL into a DataTable shown in a DataGridView, adding a
 * checkbox column for the user to tick and a state column. The constructor subscribes to the
 * target list's RaiseChange event, so each change there reruns SetState, which labels each plot by
 * whether the target list already contains its p_id. ReadPlotListFromDb must run before FillView,
 * which binds the grid only after loading has succeeded. The ticked rows feed CheckedPlots and
 * CheckedOids, and DownloadCheckedProjects passes each distinct b_oid from the latter, with a zip
 * path in the data folder, to Npg.LoUnZip.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using Npgsql;
using System.Collections;
using System.IO;

namespace dp
{
    public class PgSourcePlotList : PlotList
    {
        #region ATTRIBUTES
        private Npg _postgres;
        private PgTargetPlotList _pgTarget;
        private string _selectCommand;
        #endregion ATTRIBUTES
        #region PROPERTIES
        public Npg Postgres
        {
            get { return _postgres; }
            set { _postgres = value; }
        }
        public PgTargetPlotList PgTarget
        {
            get { return _pgTarget; }
            set { _pgTarget = value; }
        }
        public string SelectCommand
        {
            get { return _selectCommand; }
            set { _selectCommand = value; }
        }
        #endregion PROPERTIES
        #region CONSTRUCTORS
        public PgSourcePlotList(DataGridView view, PgTargetPlotList pgTarget)
        {
            _postgres = new Npg();
            _view = view;
            _pgTarget = pgTarget;
            // The query comes from settings; FillView and SetState expect it to return the columns
            // p_id, p_name, b_id, b_project_file and b_oid.
            _selectCommand = ApplicationSettings.PgSourcePlotListQuery;
            _plots = new DataTable();
            
            _initialized = false;

            // Subscribed here so the state labels follow changes in the target list without
            // rereading the source.
            _pgTarget.RaiseChange += new PgTargetPlotListChange(OnChange);
        }
        #endregion CONSTRUCTORS
        #region METHODS
        /// <summary>
        /// Reads the plot list from the database.
        /// </summary>
        public override void ReadPlotListFromDb()
        {
            _plots = new DataTable();
            try
            {
                NpgsqlDataAdapter da = new NpgsqlDataAdapter(_selectCommand, _postgres.Connection);
                // Added before Fill so it is the first grid column and every filled row starts
                // unchecked through the default value.
                DataColumn selectedColumn = new DataColumn("selected");
                selectedColumn.DataType = System.Type.GetType("System.Boolean");
                selectedColumn.DefaultValue = false;
                _plots.Columns.Add(selectedColumn);
                da.Fill(_plots);
                // Added after Fill so the query's columns come first; SetState replaces its
                // default text right away.
                DataColumn stateColumn = new DataColumn("state");
                stateColumn.DataType = System.Type.GetType("System.String");
                stateColumn.DefaultValue = "nová plocha";
                _plots.Columns.Add(stateColumn);
                // Set before SetState, which checks Initialized and does nothing without it.
                _initialized = true;
                SetState();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The grid is unbound, and FillView skips binding until a later read succeeds.
                _initialized = false;
                _view.DataSource = null;
            }
        }
        /// <summary>
        /// Sets the source plot list data grid view.
        /// </summary>
        public override void FillView()
        {
            if (_initialized)
            {
                // Clearing the columns first lets the grid regenerate them from the table, so the
                // settings below apply to fresh columns.
                _view.Columns.Clear();
                _view.DataSource = _plots;
                _view.Columns["selected"].HeaderText = string.Empty;
                _view.Columns["selected"].Width = 50;
                _view.Columns["selected"].Resizable = DataGridViewTriState.False;
                // The checkbox is the only editable column.
                _view.Columns["selected"].ReadOnly = false;
                _view.Columns["p_id"].HeaderText = "Identifikační číslo plochy";
                _view.Columns["p_id"].ReadOnly = true;
                _view.Columns["p_name"].HeaderText = "Jméno plochy";
                _view.Columns["p_name"].ReadOnly = true;
                _view.Columns["b_id"].HeaderText = "Identifikační číslo dávky";
                _view.Columns["b_id"].ReadOnly = true;
                _view.Columns["b_project_file"].HeaderText = "Jméno projektu";
                _view.Columns["b_project_file"].ReadOnly = true;
                _view.Columns["b_oid"].HeaderText = "OID";
                _view.Columns["b_oid"].ReadOnly = true;
                _view.Columns["state"].HeaderText = "Stav plochy";
                _view.Columns["state"].ReadOnly = true;
            }
        }
        public ArrayList CheckedPlots()
        {
            // EndEdit commits a checkbox still being edited; without it the user's last click
            // would not yet be in the table.
            _view.EndEdit();
            ArrayList pids = new ArrayList();
            foreach (DataRow row in _plots.Rows)
            {
                if (Convert.ToBoolean(row["selected"].ToString()))
                    pids.Add(row["p_id"].ToString());
            }
            return pids;
        }
        public DataTable CheckedOids()
        {
            _view.EndEdit();
            DataTable ret = new DataTable();
            ret.Columns.Add(new DataColumn("b_oid", System.Type.GetType("System.Int32")));
            ret.Columns.Add(new DataColumn("p_name", System.Type.GetType("System.String")));
            // Reads the grid rows rather than _plots, so the result follows the grid's current row
            // order.
            foreach (DataGridViewRow row in _view.Rows)
            {
                if (Convert.ToBoolean(row.Cells["selected"].Value))
                {
                    DataRow nRow = ret.NewRow();
                    nRow["b_oid"] = row.Cells["b_oid"].Value;
                    // p_name here holds the project file name, which DownloadCheckedProjects uses
                    // to name the zip.
                    nRow["p_name"] = row.Cells["b_project_file"].Value;
                    ret.Rows.Add(nRow);
                }
            }
            DataView dv = new DataView(ret);
            // Distinct on both columns, so two checked plots with b_oid 5 and the same project
            // give one row and one download.
            return dv.ToTable(true, new string[] { "b_oid", "p_name" });
        }
        public void DownloadCheckedProjects()
        {
            DataTable downloadList = CheckedOids();
            foreach (DataRow row in downloadList.Rows)
            {
                int oid = Convert.ToInt32(row["b_oid"].ToString());
                string fileName = Path.Combine(ApplicationSettings.DataFolder,row["p_name"].ToString() + ".zip");
                _postgres.LoUnZip(oid, ApplicationSettings.DataFolder, fileName);

            }
        }
        public string GetAccessForPid(string pid)
        {
            // pid goes into the filter without quotes.
            DataRow[] rows = _plots.Select(string.Format("p_id = {0}",pid));
            string projectFile = string.Empty;
            foreach (DataRow row in rows)
            {
                projectFile = row["b_project_file"].ToString();
            }
            // The project database is expected in a folder of its own name, so project P gives
            // DataFolder\P\P.mdb; with no matching plot the name stays empty.
            projectFile = Path.Combine(ApplicationSettings.DataFolder, projectFile, projectFile + ".mdb");
            return projectFile;
        }
        public void SetState()
        {
            if (Initialized)
            {
                string id;
                foreach (DataRow row in _plots.Rows)
                {
                    id = row["p_id"].ToString();
                    // Asks the target list once per source row.
                    if (_pgTarget.ConstainsPlot(id))
                    {
                        row["state"] = "importovaná";
                    }
                    else
                    {
                        row["state"] = "nová";
                    }
                }
                // Repaints the grid so the new state text shows.
                _view.Refresh();
            }
        }
        public void OnChange()
        {
            SetState();
        }
        #endregion METHODS
    }
}
