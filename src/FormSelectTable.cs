/*
 * Dialog that lists the tables of the target PostgreSQL data schema in a tree and returns the
 * chosen one, with its columns loaded, through SelectedTable. The constructor fills the list once
 * from the connection in DataMigration.PgTarget. Add then matches the selected node text back to
 * the stored TableInfo objects, while Storno or a missing selection leaves an empty TableInfo.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Npgsql;

namespace dp
{
    public class FormSelectTable : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel layoutMain;
        private TreeView trwDatabaseTables;
        private System.Windows.Forms.ImageList ImageList;
        private Panel pnlButtons;
        private Button btnAdd;
        private Button btnStorno;

        private DataMigration _migration;
        private TableInfo _selected_table;
        /// <summary>
        /// Holds the TableInfo items from the last GetTableList call, and node texts are matched
        /// against their Name.
        /// </summary>
        ArrayList _tables_list = new ArrayList();

        public TableInfo SelectedTable
        {
            get { return _selected_table; }
        }

        public FormSelectTable(DataMigration migration, bool complete_list)
        {
            _migration = migration;
            _tables_list = new ArrayList();
            _selected_table = new TableInfo();
            // The tree must exist before InitializeTableList adds nodes to it.
            InitializeComponent();
            InitializeTableList(complete_list);
        }

        private void InitializeTableList(bool complete_list)
        {
            if (_migration.PgTarget.Postgres.Initialized)
            {
                _tables_list = _migration.PgTarget.Postgres.GetTableList(ApplicationSettings.DataSchema);
                foreach (TableInfo table in _tables_list)
                {
                    // With complete_list false, tables the Etl already contains are left out, so
                    // only new ones can be picked.
                    if (complete_list) trwDatabaseTables.Nodes.Add(table.Name);
                    else if (!_migration.Etl.ContainsTable(table.Name))
                        trwDatabaseTables.Nodes.Add(table.Name);
                }

                // Preselecting the first node lets Add work without a click; with no nodes
                // SelectedNode stays null.
                if (trwDatabaseTables.Nodes.Count > 0) trwDatabaseTables.SelectedNode = trwDatabaseTables.Nodes[0];
            }
            else
            {
                MessageBox.Show("Aplikace není připojena k cílové databázi PostgeSQL, nelze získat seznam tabulek.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Without a connection the tree stays empty and Add is disabled, leaving Storno or
                // the window's close box.
                btnAdd.Enabled = false;
            }
        }

        private void FormSelectTable_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
                ApplicationSettings.FormToPng(this);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            ArrayList columns;
            if (trwDatabaseTables.SelectedNode != null)
            {
                foreach (TableInfo table in _tables_list)
                {
                    if (table.Name == trwDatabaseTables.SelectedNode.Text)
                    {
                        _selected_table = table;
                        if (_migration.PgTarget.Postgres.Initialized)
                        {
                            // Columns are fetched only here, for the chosen table, and not for
                            // every listed one.
                            columns = _migration.PgTarget.Postgres.GetColumnsList(_selected_table.Schema, _selected_table.Name);
                            _selected_table.Columns = columns;
                        }
                    }
                }
            }
            Close();
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            _selected_table = new TableInfo();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectTable));
            layoutMain = new TableLayoutPanel();
            trwDatabaseTables = new TreeView();
            ImageList = new System.Windows.Forms.ImageList(components);
            pnlButtons = new Panel();
            btnStorno = new Button();
            btnAdd = new Button();
            layoutMain.SuspendLayout();
            pnlButtons.SuspendLayout();
            SuspendLayout();

            layoutMain.ColumnCount = 1;
            layoutMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutMain.Controls.Add(trwDatabaseTables, 0, 0);
            layoutMain.Controls.Add(pnlButtons, 0, 1);
            layoutMain.Dock = DockStyle.Fill;
            layoutMain.Location = new Point(0, 0);
            layoutMain.Name = "layoutMain";
            layoutMain.RowCount = 2;
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            layoutMain.Size = new Size(394, 472);
            layoutMain.TabIndex = 0;

            trwDatabaseTables.Dock = DockStyle.Fill;
            trwDatabaseTables.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            trwDatabaseTables.ImageIndex = 0;
            trwDatabaseTables.ImageList = ImageList;
            trwDatabaseTables.Location = new Point(3, 3);
            trwDatabaseTables.Name = "trwDatabaseTables";
            trwDatabaseTables.SelectedImageIndex = 0;
            trwDatabaseTables.ShowNodeToolTips = true;
            trwDatabaseTables.Size = new Size(388, 431);
            trwDatabaseTables.TabIndex = 4;

            ImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            ImageList.TransparentColor = Color.Transparent;
            ImageList.Images.SetKeyName(0, "table2.png");

            pnlButtons.Controls.Add(btnStorno);
            pnlButtons.Controls.Add(btnAdd);
            pnlButtons.Dock = DockStyle.Fill;
            pnlButtons.Location = new Point(3, 440);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(388, 29);
            pnlButtons.TabIndex = 5;

            btnStorno.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnStorno.DialogResult = DialogResult.Cancel;
            btnStorno.Location = new Point(304, 3);
            btnStorno.Name = "btnStorno";
            btnStorno.Size = new Size(75, 23);
            btnStorno.TabIndex = 7;
            btnStorno.Text = "Storno";
            btnStorno.UseVisualStyleBackColor = true;
            btnStorno.Click += new EventHandler(btnStorno_Click);

            btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAdd.DialogResult = DialogResult.OK;
            btnAdd.Location = new Point(223, 3);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(75, 23);
            btnAdd.TabIndex = 6;
            btnAdd.Text = "Přidat";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new EventHandler(btnAdd_Click);

            AcceptButton = btnAdd;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(394, 472);
            Controls.Add(layoutMain);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSelectTable";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tabulky cílové databáze";
            KeyDown += new KeyEventHandler(FormSelectTable_KeyDown);
            layoutMain.ResumeLayout(false);
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
