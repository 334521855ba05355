using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace dp
{
    /// <summary>
    /// Činnosti se seznamem ploch.
    /// </summary>
    public abstract class PlotList
    {
        protected DataTable _plots;
        protected DataGridView _view;
        protected bool _initialized;

        #region Geters, Seters
        public DataTable Plots
        {
            get { return _plots; }
            set { _plots = value; }
        }

        public DataGridView View
        {
            get { return _view; }
            set { _view = value; }
        }

        public bool Initialized
        {
            get { return _initialized; }
        }
        #endregion

        #region Abstraktní metody
        /// <summary>
        /// Načítání ploch.
        /// </summary>
        public abstract void ReadPlotListFromDb();
        #endregion

        #region Metody
        /// <summary>
        /// Obsahuje seznam plochu s daným id?
        /// </summary>
        public bool ConstainsPlot(string pid)
        {
            // Returns false while the list is not loaded, whatever _plots holds. The comparison is
            // made on the string form of p_id.
            bool result = false;
            if (Initialized)
            {
                foreach (DataRow plotRow in _plots.Rows)
                {
                    if (plotRow["p_id"].ToString() == pid)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Id první označené plochy v seznamu.
        /// Nejsou-li plochy načteny, vrací se prázdný řetězec.
        /// </summary>
        /// <returns></returns>
        public string SelectedPlotId()
        {
            string result = string.Empty;
            if (_initialized)
            {
                // The id of the last row enumerated in SelectedRows is kept. With no selected rows
                // the result is an empty string.
                foreach (DataGridViewRow row in _view.SelectedRows)
                {
                    result = row.Cells["p_id"].Value.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Získá id všech ploch v seznamu.
        /// </summary>
        /// <returns></returns>
        public ArrayList Pids()
        {
            ArrayList result = new ArrayList();
            // Unlike the other methods, this does not check Initialized and lists whatever _plots
            // holds.
            foreach (DataRow row in Plots.Rows)
            {
                result.Add(row["p_id"].ToString());
            }
            return result;
        }

        /// <summary>
        /// Obnoví seznam ploch.
        /// Načte plochy z DB a zobrazí je v seznamu.
        /// </summary>
        public void Refresh()
        {
            // Reading must come first; FillView does nothing if the read failed.
            ReadPlotListFromDb();
            FillView();
        }

        /// <summary>
        /// Do zobrazovacího objektu přidá výstupní sloupce a nastaví jejich vlastnosti.
        /// </summary>
        public abstract void FillView();
        #endregion
    }
}
