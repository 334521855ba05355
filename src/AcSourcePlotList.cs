/*
 * Loads the plot list from the Access source database through ODBC into a DataTable, shows it in a
 * DataGridView and lets the user tick plots for import. ReadPlotListFromDb must run before
 * FillView, because FillView does nothing until _initialized is set and it binds columns by name.
 * The list listens to the target list's change event, so the state column is recomputed through
 * SetState and ConstainsPlot whenever the target reports a change. CheckedPlots then hands the
 * ticked p_id values to the migration.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace dp
{
    /// <summary>
    /// Činnosti se seznamem ploch ze zdrojové databáze AC.
    /// </summary>
    public class AcSourcePlotList : PlotList
    {
        private Access _access;
        private PgTargetPlotList _pgTarget;
        /// <summary>
        /// The query that fills the list. The constructor takes it from ApplicationSettings, and it
        /// can be replaced through SelectCommand before the next read.
        /// </summary>
        private string _selectCommand;

        #region Geters, Seters
        public Access Access
        {
            get { return _access; }
            set { _access = value; }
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
        #endregion

        #region Konstruktory
        public AcSourcePlotList(DataGridView view, PgTargetPlotList pgTarget)
        {
            _access = new Access();
            _view = view;
            _pgTarget = pgTarget;
            _selectCommand = ApplicationSettings.AcSourcePlotListQuery;
            _plots = new DataTable();
            _initialized = false;

            // From here on, every change raised by the target list re-marks the rows as
            // importovaná or nová. This class does not detach the handler.
            _pgTarget.RaiseChange += new PgTargetPlotListChange(OnChange);
        }
        #endregion

        #region Načítání ploch
        /// <summary>
        /// Načítání ploch z databáze.
        /// </summary>
        public override void ReadPlotListFromDb()
        {
            // Each read starts from a fresh table, so a failed read leaves no rows from the
            // previous one.
            _plots = new DataTable();
            try
            {
                OdbcDataAdapter da = new OdbcDataAdapter(_selectCommand, _access.Connection);

                // Sloupec s checkboxy.
                DataColumn selectedColumn = new DataColumn("selected");
                selectedColumn.DataType = Type.GetType("System.Boolean");
                selectedColumn.DefaultValue = false;
                // The selected column is added before Fill, so it comes first in the grid. Each
                // row the adapter creates takes its default of false.
                _plots.Columns.Add(selectedColumn);

                da.Fill(_plots);

                // Doplnění stavu plochy.
                DataColumn stateColumn = new DataColumn("state");
                stateColumn.DataType = Type.GetType("System.String");
                stateColumn.DefaultValue = "nová plocha";
                // This column is added after Fill, so the rows already loaded take the default.
                // SetState below then overwrites it on every row with importovaná or nová.
                _plots.Columns.Add(stateColumn);

                this._initialized = true;
                SetState();
            }
            catch (Exception e)
            {
                // On any failure the user is warned, the list is marked uninitialized and the grid
                // is unbound. FillView, SetState and ConstainsPlot then treat the list as empty.
                MessageBox.Show(e.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this._initialized = false;
                _view.DataSource = null;
            }
        }

        /// <summary>
        /// Do zobrazovacího objektu přidá výstupní sloupce a nastaví jejich vlastnosti.
        /// </summary>
        public override void FillView()
        {
            if (_initialized)
            {
                // The columns are cleared before rebinding so the grid regenerates them from the
                // table. The lookups by name below need the query to return p_id and p_name.
                _view.Columns.Clear();
                _view.DataSource = _plots;

                // Checkboxy.
                _view.Columns["selected"].HeaderText = string.Empty;
                _view.Columns["selected"].Width = 50;
                _view.Columns["selected"].Resizable = DataGridViewTriState.False;
            
                // Sloupce s daty.
                _view.Columns["p_id"].HeaderText = "Identifikační číslo inventarizační plochy";
                _view.Columns["p_id"].ReadOnly = true;

                _view.Columns["p_name"].HeaderText = "Jméno inventarizační plochy";
                _view.Columns["p_name"].ReadOnly = true;

                _view.Columns["state"].HeaderText = "Stav plochy";
                _view.Columns["state"].ReadOnly = true;
            }
        }
        #endregion

        /// <summary>
        /// Seznam označených ploch.
        /// </summary>
        public ArrayList CheckedPlots ()
        {
            // EndEdit commits a checkbox that is still being edited into the DataTable, so the
            // last click counts.
            _view.EndEdit();
            ArrayList result = new ArrayList();
            foreach (DataRow row in _plots.Rows)
            {
                // Rows are tested in table order, so the result lists the ticked p_id strings in
                // the order the query returned them.
                if (Convert.ToBoolean(row["selected"].ToString()))
                {
                    result.Add(row["p_id"].ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Zaškrtne/Odškrtne všechny plochy.
        /// </summary>
        public void CheckAll()
        {
            _view.EndEdit();
            // check ends true if at least one row is unticked. A press therefore ticks every row,
            // unless all rows are already ticked, in which case it unticks them all. Example:
            // ticks {true, false} give check = true, and {true, true} give false.
            bool check = false;
            bool rowChecked = false;
            foreach (DataGridViewRow row in _view.Rows)
            {
                rowChecked = Convert.ToBoolean(row.Cells["selected"].Value);
                if (!rowChecked)
                {
                    check = true;
                }
            }
            foreach (DataGridViewRow row in _view.Rows)
            {
                row.Cells["selected"].Value = check;
            }
            _view.EndEdit();
        }

        /// <summary>
        /// Aktualizuje sloupec se stavem plochy. 
        /// </summary>
        public void SetState()
        {
            // Does nothing before a successful read, because until then _plots has no state
            // column.
            if (Initialized)
            {
                string pid;
                foreach (DataRow row in _plots.Rows)
                {
                    pid = row["p_id"].ToString();
                    // Each row costs a linear scan of the target list, so the work grows with
                    // source rows times target rows.
                    if (_pgTarget.ConstainsPlot(pid))
                    {
                        row["state"] = "importovaná";
                    }
                    else
                    {
                        row["state"] = "nová";
                    }
                }
                // Repaints the grid so the changed state texts show.
                _view.Refresh();
            }
        }

        /// <summary>
        /// Akce při oznámení změn v databázi
        /// </summary>
        public void OnChange()
        {
            SetState();
        }
    }
}
