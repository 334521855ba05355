/*
 * Shows plots from PostgreSQL with their soil-photo large-object reference in a DataGridView, and
 * moves photos between files, the database and a PictureBox. The fields _view, _plots and
 * _initialized come from the base PlotList. ReadPlotListFromDb fills _plots with
 * PgSoilPhotoListQuery and adds a state column, and FillView binds the table to the grid. Every
 * operation reads the selected grid row for the plot id and OID, where 0 means no photo. Importing
 * takes two calls: LoadFromFile previews a file and keeps its stream and path, then ImportToDb
 * stores the file as a large object and writes its OID into that plot's row.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Npgsql;
using NpgsqlTypes;
using System.IO;
using System.Drawing;


namespace dp
{
    public class PgPhotoList : PlotList
    {
        /// <summary>
        /// The constructor creates a new Npg, and the setter can replace it. ReadPlotListFromDb
        /// closes its connection after every read.
        /// </summary>
        private Npg _postgres;
        /// <summary>
        /// Copied from ApplicationSettings at construction, so settings must be initialized first.
        /// Later changes to the setting do not reach an existing instance unless SelectCommand is
        /// assigned.
        /// </summary>
        private string _selectCommand;
        /// <summary>
        /// The stream stays open after LoadFromFile, because an Image built from a stream needs
        /// that stream for as long as the image is used. The next LoadFromFile and ImportToDb
        /// close it.
        /// </summary>
        private FileStream _photo;
        /// <summary>
        /// Path of the file chosen in LoadFromFile. ImportToDb passes this path, not the stream, to
        /// LoImport.
        /// </summary>
        private string _filePath;


        #region Properties

        public Npg Postgres
        {
            get
            {
                return _postgres;
            }
            set
            {
                _postgres = value;
            }
        }

        public string SelectCommand
        {
            get
            {
                return _selectCommand;
            }
            set
            {
                _selectCommand = value;
            }
        }

        public FileStream Photo
        {
            get
            {
                return _photo;
            }
            set
            {
                _photo = value;
            }
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Nothing is read here. ReadPlotListFromDb and then FillView must follow before the grid
        /// shows data.
        /// </summary>
        public PgPhotoList(DataGridView view)
        {
            _postgres = new Npg();

            this._view = view;
            this._selectCommand = ApplicationSettings.PgSoilPhotoListQuery;
            this._plots = new DataTable();
            this._initialized = false;

            this._filePath = string.Empty;
        }
        #endregion

        #region Public methods
        public override void ReadPlotListFromDb()
        {
            // A new table on every call, so a reload does not append rows to the old ones.
            this._plots = new DataTable();
            try
            {

                NpgsqlDataAdapter da = new NpgsqlDataAdapter(
                    _selectCommand,
                    this._postgres.Connection);

                da.Fill(this._plots);
                this._initialized = true;

                // The state column is added after Fill, so it is not part of the query and is
                // filled row by row below.
                this._plots.Columns.Add("state", System.Type.GetType("System.String"));

                int oid;
                foreach (DataRow row in this._plots.Rows)
                {
                    // The query's coalesce guarantees a number here. Any nonzero OID marks the row
                    // as imported, and 0 marks it as new.
                    oid = Convert.ToInt32(row["photo_data"]);
                    if (oid != 0)
                    {
                        row["state"] = "importovaná";
                    }
                    else 
                    {
                        row["state"] = "nová";
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Nelze načíst seznam půdních sond z databáze PostgreSQL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _initialized = false;
                // On failure the grid is unbound and _initialized stays false, so FillView then
                // does nothing.
                _view.DataSource = null;
            }
            finally
            {
                _postgres.Connection.Close();
            }
        }

        /// <summary>
        /// Columns are found by name. The query aliases and the added state column guarantee that
        /// p_id, photo_data and state exist. photo_data is hidden but kept, because GetOid reads it
        /// from the grid.
        /// </summary>
        public override void FillView()
        {
            if (_initialized)
            {
                _view.DataSource = this._plots;
                _view.Columns["p_id"].HeaderText = "Identifikační číslo plochy";
                _view.Columns["p_id"].Visible = true;
                _view.Columns["p_id"].ReadOnly = true;

                _view.Columns["photo_data"].HeaderText = "OID";
                _view.Columns["photo_data"].Visible = false;
                _view.Columns["photo_data"].ReadOnly = true;

                _view.Columns["state"].HeaderText = "Stav fotografie";
                _view.Columns["state"].Visible = true;
                _view.Columns["state"].ReadOnly = true;
            }
        }

        /// <summary>
        /// With several rows selected, the loop keeps the last row in SelectedRows order. With none
        /// selected, it returns an empty string.
        /// </summary>
        public string GetIdPhoto()
        {
            string val = string.Empty;
            foreach (DataGridViewRow selectedRow in _view.SelectedRows)
            {
                val = selectedRow.Cells["p_id"].Value.ToString();
            }
            return val;
        }

        /// <summary>
        /// Same selection rule as GetIdPhoto. Returns 0 when nothing is selected, which callers
        /// treat as "no photo".
        /// </summary>
        public int GetOid()
        {
            int oid = 0;
            foreach (DataGridViewRow selectedRow in _view.SelectedRows)
            {
                oid = Convert.ToInt32(selectedRow.Cells["photo_data"].Value);
            }
            return oid;
        }



        /// <summary>
        /// Passes the selected OID, the plot id, an extension and a dialog filter to LoSave. A row
        /// without a photo only shows an information message.
        /// </summary>
        public void SaveToFile()
        {
            int oid = this.GetOid();
            string id = this.GetIdPhoto();
            if (oid != 0)
            {
                this.Postgres.LoSave(oid, id, "jpg", "fotografie jpg |*jpg");
            }
            else
            {
                MessageBox.Show("Není vybrána žádná fotografie pro uložení do souboru.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The previous stream is closed only after the user confirms a new file. Cancelling keeps
        /// the earlier selection and preview.
        /// </summary>
        public void LoadFromFile(PictureBox pb)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "jpg";
            ofd.Filter = "fotografie jpg |*jpg";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (_photo != null)
                {
                    _photo.Close();
                }
                _photo = File.OpenRead(ofd.FileName);
                _filePath = ofd.FileName;
                try
                {
                    pb.Image = Image.FromStream(_photo);
                }
                catch (Exception e)
                {
                    // A file that is not an image is closed again and nothing stays chosen.
                    _photo.Close();
                    _photo = null;
                    _filePath = string.Empty;
                    pb.Image = null;
                    MessageBox.Show(e.Message, "Nelze načíst obrázek půdní sondy ze souboru", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Deletes the large object first, then clears its reference in the plot row, then calls
        /// Refresh. The state column therefore shows the plot as new again.
        /// </summary>
        public void DeleteInDb()
        {
            int oid = this.GetOid();
            if (oid != 0)
            {
                this.Postgres.LoDelete(oid);
                this.UnregistrateDeletedPhoto();
                this.Refresh();
            }
            else
            {
                MessageBox.Show("Není vybrána žádná fotografie ke smazání.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Needs both a selected plot and a file from LoadFromFile. If no file was chosen, it
        /// returns without a message.
        /// </summary>
        public void ImportToDb()
        {
            string id = this.GetIdPhoto();
            if (id != String.Empty)
            {
                if (_photo != null)
                {
                    // The new object gets its owner set, then its OID is written to the selected
                    // plot, then the list is reloaded. A failed import (OID 0) leaves the plot's
                    // photo as it was. Clearing the fields afterwards stops the same file from
                    // being imported twice.
                    int oid = this.Postgres.LoImport(_filePath);
                    if (oid != 0)
                    {
                        this.Postgres.LoSetOwner(oid);
                        this.RegistrateNewPhoto(oid);
                    }
                    this.Refresh();

                    _photo.Close();
                    _photo = null;
                    _filePath = string.Empty;
                }
            }
            else
            {
                MessageBox.Show("Není vybrána inventarizační plocha, ke které má být fotografie importována.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Reads the large object into memory and shows it. The stream is left open, because an
        /// Image built from a stream needs it. An OID of 0 clears the picture.
        /// </summary>
        public void LoadFromDb(PictureBox pb)
        {
            int oid = this.GetOid();
            if (oid != 0)
            {
                MemoryStream ms = this.Postgres.LoRead(oid);
                pb.Image = Image.FromStream(ms);
            }
            else
            {
                pb.Image = null;
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Takes the plot id from the last selected row and writes the OID into the photo table.
        /// Example with defaults, plot 12 and OID 16401: UPDATE nfi_data.soil SET sond_photo =
        /// 16401 WHERE id_plot = 12; Placeholders {3} and {5} are the column and its value, {2} and
        /// {4} the key column and plot id.
        /// </summary>
        private void RegistrateNewPhoto(int oid)
        {
            string id_photo = string.Empty;
            string oid_photo = oid.ToString();
            foreach (DataGridViewRow selectedRow in _view.SelectedRows)
            {
                id_photo = selectedRow.Cells["p_id"].Value.ToString();
            }
            // Without a selected row, no statement is sent.
            if (_view.SelectedRows.Count != 0)
            {
                string nonQuery =
                    string.Format(
                    "UPDATE {0}.{1} " +
                    "SET {3} = {5} " +
                    "WHERE {2} = {4}; ",
                    ApplicationSettings.DataSchema,
                    ApplicationSettings.PgPhotoTable,
                    ApplicationSettings.PgPhotoColPid,
                    ApplicationSettings.PgPhotoColData,
                    id_photo,
                    oid_photo);

                this.Postgres.ExecuteNonQuery(nonQuery);

            }
        }

        /// <summary>
        /// Sets the reference to NULL for the last selected plot. On reload, the query's coalesce
        /// turns that NULL back into 0.
        /// </summary>
        private void UnregistrateDeletedPhoto()
        {
            string id_photo = string.Empty;
            foreach (DataGridViewRow selectedRow in _view.SelectedRows)
            {
                id_photo = selectedRow.Cells["p_id"].Value.ToString();
            }
            if (_view.SelectedRows.Count != 0)
            {
                string nonQuery =
                    string.Format(
                    "UPDATE {0}.{1} " +
                    "SET {3} = NULL " +
                    "WHERE {2} = {4}; ",
                    ApplicationSettings.DataSchema,
                    ApplicationSettings.PgPhotoTable,
                    ApplicationSettings.PgPhotoColPid,
                    ApplicationSettings.PgPhotoColData,
                    id_photo);

                this.Postgres.ExecuteNonQuery(nonQuery);

            }
        }
        #endregion

    }
}
