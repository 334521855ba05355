/*
 * Shows the rows of a chosen data table for a chosen inventory plot. The tree on the left lists
 * the tables of the data schema returned by Npg.GetTableList, and the drop-down lists the plot ids
 * passed in by the caller. Choosing a table node or a plot id calls ViewPlotData, which binds a
 * query result to the read-only grid, but only when both are selected and the connection reports
 * Initialized. F12 saves a picture of the form through ApplicationSettings.FormToPng.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dp
{
    /// <summary>
    /// Formulář pro prohliížení dat v inventarizačních plochách
    /// </summary>
    public class FormDataView : Form 
    {

        #region Deklarace proměnných

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel layoutMain;
        private TableLayoutPanel layoutDataTables;
        private GroupBox boxDataTables;
        private Panel pnlButtons;
        private Button btnClose;
        private TreeView trwDataTables;
        private ImageList imageList;
        private TableLayoutPanel layoutPlotData;
        private GroupBox boxInventoryPlotData;
        private DataGridView viewInventoryPlotData;
        private GroupBox boxPlotId;

        /// <summary>
        /// The combo box is a DropDownList, so the user can only pick one of the added ids, and its
        /// Text is the text of the selected item.
        /// </summary>
        private ComboBox txtPid;

        /// <summary>
        /// _pid starts as the caller's preselected plot id and is overwritten with each id that is
        /// queried; _pids is the full list offered; _table_name is the last table shown.
        /// </summary>
        private Npg _postgres;
        private string      _pid;
        private ArrayList   _pids;
        private string      _table_name;

        #endregion


        #region Formulářové procedury


        /// <summary>
        /// Uvolní z paměti formulář a jeho kompoenty
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( Boolean disposing )
        {
            // Only the image list is created through components, so disposing the container
            // releases it together with the form.
            if ( disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Vizuální inicializace formuláře a jeho kompoenentů
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDataView));
            layoutMain = new TableLayoutPanel();
            layoutDataTables = new TableLayoutPanel();
            boxDataTables = new GroupBox();
            trwDataTables = new TreeView();
            imageList = new ImageList(components);
            layoutPlotData = new TableLayoutPanel();
            boxInventoryPlotData = new GroupBox();
            viewInventoryPlotData = new DataGridView();
            boxPlotId = new GroupBox();
            txtPid = new ComboBox();
            pnlButtons = new Panel();
            btnClose = new Button();
            layoutMain.SuspendLayout();
            layoutDataTables.SuspendLayout();
            boxDataTables.SuspendLayout();
            layoutPlotData.SuspendLayout();
            boxInventoryPlotData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(viewInventoryPlotData)).BeginInit();
            boxPlotId.SuspendLayout();
            pnlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // layoutMain
            // 
            layoutMain.ColumnCount = 1;
            layoutMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutMain.Controls.Add(layoutDataTables, 0, 0);
            layoutMain.Controls.Add(pnlButtons, 0, 1);
            layoutMain.Dock = DockStyle.Fill;
            layoutMain.Location = new Point(0, 0);
            layoutMain.Name = "layoutMain";
            layoutMain.RowCount = 2;
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            layoutMain.Size = new Size(784, 562);
            layoutMain.TabIndex = 0;
            // 
            // layoutDataTables
            // 
            layoutDataTables.ColumnCount = 2;
            layoutDataTables.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250F));
            layoutDataTables.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutDataTables.Controls.Add(boxDataTables, 0, 0);
            layoutDataTables.Controls.Add(layoutPlotData, 1, 0);
            layoutDataTables.Dock = DockStyle.Fill;
            layoutDataTables.Location = new Point(3, 3);
            layoutDataTables.Name = "layoutDataTables";
            layoutDataTables.RowCount = 1;
            layoutDataTables.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutDataTables.Size = new Size(778, 521);
            layoutDataTables.TabIndex = 0;
            // 
            // boxDataTables
            // 
            boxDataTables.Controls.Add(trwDataTables);
            boxDataTables.Dock = DockStyle.Fill;
            boxDataTables.Location = new Point(3, 3);
            boxDataTables.Name = "boxDataTables";
            boxDataTables.Size = new Size(244, 515);
            boxDataTables.TabIndex = 0;
            boxDataTables.TabStop = false;
            boxDataTables.Text = "Datové tabulky:";
            // 
            // trwDataTables
            // 
            trwDataTables.Dock = DockStyle.Fill;
            trwDataTables.ImageIndex = 0;
            trwDataTables.ImageList = imageList;
            trwDataTables.Location = new Point(3, 16);
            trwDataTables.Name = "trwDataTables";
            trwDataTables.SelectedImageIndex = 0;
            trwDataTables.Size = new Size(238, 496);
            trwDataTables.TabIndex = 0;
            trwDataTables.AfterSelect += new TreeViewEventHandler(trwDataTables_AfterSelect);
            // 
            // imageList
            // 
            imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            imageList.TransparentColor = System.Drawing.Color.Transparent;
            imageList.Images.SetKeyName(0, "table2.png");
            // 
            // layoutPlotData
            // 
            layoutPlotData.ColumnCount = 1;
            layoutPlotData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPlotData.Controls.Add(boxInventoryPlotData, 0, 1);
            layoutPlotData.Controls.Add(boxPlotId, 0, 0);
            layoutPlotData.Dock = DockStyle.Fill;
            layoutPlotData.Location = new Point(253, 3);
            layoutPlotData.Name = "layoutPlotData";
            layoutPlotData.RowCount = 2;
            layoutPlotData.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            layoutPlotData.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutPlotData.Size = new Size(522, 515);
            layoutPlotData.TabIndex = 1;
            // 
            // boxInventoryPlotData
            // 
            boxInventoryPlotData.Controls.Add(viewInventoryPlotData);
            boxInventoryPlotData.Dock = DockStyle.Fill;
            boxInventoryPlotData.Location = new Point(3, 53);
            boxInventoryPlotData.Name = "boxInventoryPlotData";
            boxInventoryPlotData.Size = new Size(516, 459);
            boxInventoryPlotData.TabIndex = 2;
            boxInventoryPlotData.TabStop = false;
            // 
            // viewInventoryPlotData
            // 
            viewInventoryPlotData.AllowUserToAddRows = false;
            viewInventoryPlotData.AllowUserToDeleteRows = false;
            viewInventoryPlotData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            viewInventoryPlotData.Dock = DockStyle.Fill;
            viewInventoryPlotData.Location = new Point(3, 16);
            viewInventoryPlotData.Name = "viewInventoryPlotData";
            viewInventoryPlotData.ReadOnly = true;
            viewInventoryPlotData.Size = new Size(510, 440);
            viewInventoryPlotData.TabIndex = 1;
            // 
            // boxPlotId
            // 
            boxPlotId.Controls.Add(txtPid);
            boxPlotId.Dock = DockStyle.Fill;
            boxPlotId.Location = new Point(3, 3);
            boxPlotId.Name = "boxPlotId";
            boxPlotId.Size = new Size(516, 44);
            boxPlotId.TabIndex = 0;
            boxPlotId.TabStop = false;
            boxPlotId.Text = "Číslo inventarizační plochy:";
            // 
            // txtPid
            // 
            txtPid.Dock = DockStyle.Fill;
            txtPid.DropDownStyle = ComboBoxStyle.DropDownList;
            txtPid.FormattingEnabled = true;
            txtPid.Location = new Point(3, 16);
            txtPid.Name = "txtPid";
            txtPid.Size = new Size(510, 21);
            txtPid.TabIndex = 0;
            txtPid.SelectedIndexChanged += new EventHandler(txtPid_SelectedIndexChanged);
            // 
            // pnlButtons
            // 
            pnlButtons.Controls.Add(btnClose);
            pnlButtons.Dock = DockStyle.Fill;
            pnlButtons.Location = new Point(3, 530);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(778, 29);
            pnlButtons.TabIndex = 1;
            // 
            // btnClose
            // 
            btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(700, 3);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 0;
            btnClose.Text = "Zavřít";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // FormDataView
            // 
            AcceptButton = btnClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(784, 562);
            Controls.Add(layoutMain);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            KeyPreview = true;
            Name = "FormDataView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Náhled na importovaná data vybrané inventarizační plochy";
            KeyDown += new KeyEventHandler(FormDataView_KeyDown);
            layoutMain.ResumeLayout(false);
            layoutDataTables.ResumeLayout(false);
            boxDataTables.ResumeLayout(false);
            layoutPlotData.ResumeLayout(false);
            boxInventoryPlotData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(viewInventoryPlotData)).EndInit();
            boxPlotId.ResumeLayout(false);
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }


        /// <summary>
        /// Inicializace formuláře
        /// </summary>
        /// <param name="postgres"></param>
        /// <param name="pid"></param>
        /// <param name="pids"></param>
        public FormDataView(Npg postgres, string pid, ArrayList pids)
        {
            // The fields must be set before InitializeTableList runs, because filling the lists
            // fires the selection handlers and these read _postgres.
            _postgres = postgres;

            _pid = pid;
            _pids = pids;

            // The controls and their event handlers exist only after InitializeComponent, so it
            // has to come before the lists are filled.
            InitializeComponent();
            InitializeTableList();
        }


        /// <summary>
        /// Inicializace seznamu tabulek
        /// </summary>
        private void InitializeTableList()
        {
            ArrayList tblArray = _postgres.GetTableList(ApplicationSettings.DataSchema);
            foreach (TableInfo ti in tblArray)
            {
                // Only the table name is used as the node text; ViewPlotData later prefixes it
                // with the data schema.
                trwDataTables.Nodes.Add(ti.Name);
            }
            // Selecting the first node fires AfterSelect, but the plot combo box is still empty at
            // this point, so ViewPlotData stops before querying.
            if (trwDataTables.Nodes.Count > 0)
                trwDataTables.SelectedNode = trwDataTables.Nodes[0];
            else { }

            foreach (object pid in _pids)
            {
                txtPid.Items.Add(pid);
            }

            // Items were added in the same order as _pids, so an index found in _pids points to
            // the same entry in txtPid.Items. Setting it fires SelectedIndexChanged, and this is
            // where the first query runs. If the id is not in the list, the grid stays empty until
            // the user picks one.
            if (_pids.Contains(_pid))
            {
                txtPid.SelectedItem = txtPid.Items[_pids.IndexOf(_pid)];
            }
            else { }

            boxInventoryPlotData.Text = string.Format("Data vybrané inventarizační plochy:");
        }


        /// <summary>
        /// Jestliže je stisknut F12, pořídí se snímek celého formuláře
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormDataView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form gets F12 even when a child control has focus.
            if (e.KeyCode == Keys.F12)
                ApplicationSettings.FormToPng(this);
            else { }
        }


        /// <summary>
        /// Zobrazení zvolených dat inventarizační plochy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPid_SelectedIndexChanged(object sender, EventArgs e)
        {
            ViewPlotData();            
        }


        /// <summary>
        /// Zobrazení dat po výběru tabulky ze seznamu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trwDataTables_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ViewPlotData();
        }


        /// <summary>
        /// Ukončí práci s formulářem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The button is both AcceptButton and CancelButton, so Enter and Esc also reach this
            // handler.
            this.Close();
        }


        /// <summary>
        /// Procedura zobrazující tabulku datové tabulky pro zvolenou inventarizační plochu
        /// </summary>
        private void ViewPlotData()
        {
            // If either the table or the plot is not selected, nothing is queried and the grid
            // keeps its previous data source.
            if ( trwDataTables.SelectedNode != null)
            {
                TreeNode tn = trwDataTables.SelectedNode;
                _table_name = tn.Text;

                if ( txtPid.SelectedItem != null )
                {
                    _pid = txtPid.Text;

                    if ( _postgres.Initialized )
                    {
                        // The plot id is inserted as it stands, without quotes, into a filter on
                        // the column named by PgTargetColPid. For example, schema data, table
                        // trees, column pid and id 12 give "SELECT * FROM data.trees WHERE pid =
                        // 12;".
                        viewInventoryPlotData.DataSource = _postgres.QueryResult(string.Format("SELECT * FROM {0}.{1} WHERE {2} = {3};",
                                                                                                ApplicationSettings.DataSchema,
                                                                                                _table_name,
                                                                                                ApplicationSettings.PgTargetColPid,
                                                                                                _pid));
                    }
                    else { }
                }
                else { }
            }
            else { }
        }

        #endregion

    }
}
