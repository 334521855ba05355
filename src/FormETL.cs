using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections;
using System.ComponentModel;

namespace dp
{
    /// <summary>
    /// This form allows user to create new configuration file and edit an existing one.
    /// </summary>
    public partial class FormETL : Form
    {
        //------------------------------------------------------------------------
        /// <summary>
        /// ETL processing disectory.
        /// </summary>
        private DataMigration _migration = null;
        /// <summary>
        /// Name of actualy selected table.
        /// </summary>
        private string _table_name = string.Empty;
        /// <summary>
        /// Base constructor.
        /// </summary>
        public FormETL(DataMigration migration)
        {
            InitializeComponent();
            // The migration object is shared with the caller. Replacing its Etl when a file is
            // opened or created changes it for the caller too.
            this._migration = migration;
            //
            this.InitializeForm();
        }

        /// <summary>
        /// Initilization of form controls.
        /// </summary>
        void InitializeForm()
        {
            //display the name of the configuration file
            txtConfigFilePath.Text = _migration.Etl.FileName;

            //create list of tables as a tree
            ArrayList tables = _migration.Etl.GetTableList();
            this.trwTargetTables.Nodes.Clear();
            foreach (string table in tables)
            {
                this.trwTargetTables.Nodes.Add(table);
            }
            
            // The tabs are usable only while at least one table exists. Selecting the first node
            // fills them through AfterSelect.
            if (this.trwTargetTables.Nodes.Count > 0)
            {
                this.TabMain.Enabled = true;
                //select the top 
                this.trwTargetTables.SelectedNode = trwTargetTables.Nodes[0];
            }
            else
            {
                //when configuration file is empty then disable tabs, otherwise select the fist tabe from the list
                this.TabMain.Enabled = false;
                // With no tables, AfterSelect never fires, so the detail controls are cleared here
                // to remove the previous file's values.
                this.boxTable.Text = string.Empty;
                this.boxTableMap.Text = string.Empty;
                //disable checkboxes
                checkTableSelect.Checked = false;
                //source sql definition
                txtSourceSql.Text = string.Empty;
                this.viewSourceData.DataSource = null;
                this.viewColumnPairs.DataSource = null;
            }
        }

        /// <summary>
        /// When user press F12 then save the form to .PNG file.
        /// </summary>
        private void FormETL_KeyDown(object sender, KeyEventArgs e)
        {
            
            if (e.KeyCode == Keys.F12)
            {
                // KeyPreview is on, so F12 reaches the form even when a child control has focus.
                ApplicationSettings.FormToPng(this);
            }
        }

        /// <summary>
        /// Ask whether to save a changed configuration file before closing.
        /// </summary>
        private void FormETL_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing always goes through the save prompt, whether the form is closed by the
            // button, Escape (CancelButton) or the window frame.
            this.TestSaveToFile();
        }

        /// <summary>
        /// Display details
        /// </summary>
        private void trwTargetTables_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this._table_name = trwTargetTables.SelectedNode.Text;
            this.boxTable.Text = _table_name;
            this.boxTableMap.Text = _table_name;
            //
            this.checkTableSelect.Checked = _migration.Etl.GetTableImportInfo(this._table_name);

            //source sql definition
            this.txtSourceSql.Text = _migration.Etl.GetSourceSql(_table_name);
            // The SQL text is assigned first, because ViewSourceData reads the query from the text
            // box.
            this.ViewSourceData(this.viewSourceData);
            
            this.FillViewColumnPairs();
        }
                      
        /// <summary>
        /// Open another configuration file.
        /// </summary>
        private void btnOpenConfig_Click(object sender, EventArgs e)
        {
            // Unsaved edits are settled before Etl is replaced, because the old definition object
            // is discarded below and its changes would be lost.
            this.TestSaveToFile();
            
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = ApplicationSettings.ConfFolder;
            dlg.DefaultExt = "xml";
            dlg.Filter = "Konfigurační soubor (xml)|*xml";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ApplicationSettings.ETLConfigFilePath = dlg.FileName;
                
                // A fresh definition is bound to the chosen path and then filled from the file.
                this._migration.Etl = new ETLDefinition(ApplicationSettings.ETLConfigFilePath);
                this._migration.Etl.LoadFromFile();  
                //
                this.InitializeForm();
            }
        }
        
        /// <summary>
        /// Create a new configuration file.
        /// </summary>
        private void btnNewConfig_Click(object sender, EventArgs e)
        {
            // Unsaved edits are settled before Etl is replaced, because the old definition object
            // is discarded below and its changes would be lost.
            this.TestSaveToFile();
            
            FormNewConfig dlg = new FormNewConfig();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // New configuration files are always created in the configuration folder under the
                // name the user entered.
                ApplicationSettings.ETLConfigFilePath = Path.Combine(ApplicationSettings.ConfFolder, dlg.FileName);
                //
                this._migration.Etl = new ETLDefinition(ApplicationSettings.ETLConfigFilePath);
                // The new file is written at once, so it exists on disk before any table is added.
                this._migration.Etl.SaveToFile();  
                //
                this.InitializeForm();
            }
        }

        /// <summary>
        /// Save configuration file.
        /// </summary>
        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            this._migration.Etl.SaveToFile();
        }

        /// <summary>
        /// Add target table to list in the configuration file.
        /// </summary>
        private void btnAddNode_Click(object sender, EventArgs e)
        {
            FormSelectTable dlg = new FormSelectTable(this._migration, false);
            if (dlg.ShowDialog() == DialogResult.OK)
            {    
                //load new table and display
                if (dlg.SelectedTable.Name != string.Empty)
                {
                    //test whether xml file already contains the same table
                    if (this._migration.Etl.ContainsTable(dlg.SelectedTable.Name))
                    {
                        // A duplicate table name is rejected, so each table appears at most once
                        // in the tree and in the configuration.
                        MessageBox.Show(string.Format("Soubor již tabulku {0} obsahuje.", dlg.SelectedTable), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    { 
                        //add table to list
                        TreeNode node = new TreeNode(dlg.SelectedTable.Name);
                        this.trwTargetTables.Nodes.Add(node);
                        //add table to config
                        this._migration.Etl.AddTable(dlg.SelectedTable.Schema, dlg.SelectedTable.Name, string.Empty, false, 0, 0);
                        //pair columns by default
                        foreach (ColumnInfo col in dlg.SelectedTable.Columns)
                        {
                            // Every target column starts paired with the "not defined"
                            // placeholder, the same value SourceQueryColumns adds to the source
                            // list, so the pair is valid in the combobox.
                            this._migration.Etl.AddColumnPair(col.Schema, col.Table, col.Comment, col.Name, "not defined");
                        }
                        //select the last added node, once its pairs exist, so the mapping grid shows them
                        this.trwTargetTables.SelectedNode = node;
                        //change state
                        this.TabMain.Enabled = this.trwTargetTables.Nodes.Count > 0;
                        
                        // The tree order is written back to the configuration after each
                        // structural change, so the configuration order always matches the node
                        // order.
                        SetOrder();
                    }
                }
            }
        }

        /// <summary>
        /// Delete from configuration file.
        /// </summary>
        private void btnDeleteNode_Click(object sender, System.EventArgs e)
        {
            if (this.trwTargetTables.SelectedNode == null)
            {
                return;
            }
            // The table is removed from the configuration by the node text before the node itself
            // is removed, while SelectedNode still points to it.
            this._migration.Etl.DeleteTable(this.trwTargetTables.SelectedNode.Text);
            this.trwTargetTables.SelectedNode.Remove();
            //
            if (this.trwTargetTables.Nodes.Count == 0)
            {
                //select nothing
                this.boxTable.Text = string.Empty;
                this.boxTableMap.Text = string.Empty;
                //disable checkboxes
                this.checkTableSelect.Checked = false;
                //test sql definition
                this.txtSourceSql.Text = string.Empty;
                // The grids are unbound so no data from the deleted table stays visible.
                this.viewSourceData.DataSource = null;
                this.viewColumnPairs.DataSource = null;
                //
                this.TabMain.Enabled = this.trwTargetTables.Nodes.Count > 0;
            }
            else
            {
                // The remaining tables are renumbered so no gap is left where the deleted one was.
                SetOrder();
            }
        }
        
        /// <summary>
        /// Move the current node one row up in Tree view and in the configuration file.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            //set column order
            TreeNode node = trwTargetTables.SelectedNode;
            if ((node != null) && (node.Index > 0))
            {
                int index = node.Index;
                trwTargetTables.Nodes.Remove(node);
                trwTargetTables.Nodes.Insert(index - 1, node);
                trwTargetTables.SelectedNode = node;

                // The configuration order is rewritten from the new tree positions after the move.
                SetOrder();
            }
        }
        /// <summary>
        /// Move the current node one row down in Tree view and in the configuration file.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            //set column order
            TreeNode node = trwTargetTables.SelectedNode;
            if ((node != null) && (node.Index < trwTargetTables.Nodes.Count - 1))
            {
                int index = node.Index;
                trwTargetTables.Nodes.Remove(node);
                trwTargetTables.Nodes.Insert(index + 1, node);
                trwTargetTables.SelectedNode = node;

                SetOrder();
            }
        }

        /// <summary>
        /// Test sql definition.
        /// </summary>
        private void btnTest_Click(object sender, System.EventArgs e)
        {
            // Testing needs an open Access source. Without one, the user only gets a message.
            if (this._migration.AcSource.Access.Initialized != false)
            {
                if (this._migration.AcSource.Access.TestQuery(this.txtSourceSql.Text) != false)
                {
                    //If the query is valid, then ago the data 
                    MessageBox.Show("Zadaný výběrový dotaz je v pořádku.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.ViewSourceData(this.viewSourceData);
                }
                else
                {
                    MessageBox.Show(string.Format("{0} {1} {2} {3}", "Zadaný výběrový dotaz je chybný!", System.Environment.NewLine, System.Environment.NewLine, this._migration.AcSource.Access.ExceptionMessage), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Aplikace není připojena ke zdrojovému souboru Access.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Save user input to the configuration.
        /// </summary>
        private void btnUse_Click(object sender, System.EventArgs e)
        {
            if (this._migration.AcSource.Access.Initialized != false)
            {
                // The query is tested again before it is stored, so an invalid query is never
                // written to the configuration.
                if (this._migration.AcSource.Access.TestQuery(this.txtSourceSql.Text) != false)
                {
                    //define sql
                    string source = this.txtSourceSql.Text;
                    // The import flag is stored only together with a valid query. With no Access
                    // connection, neither the SQL nor the checkbox is saved.
                    bool checked_import = this.checkTableSelect.Checked;
                    //change config
                    this._migration.Etl.SetSourceSql(this._table_name, source);
                    //is defined for import?
                    if (checked_import != false)
                    {
                        this._migration.Etl.EnableTableForImport(this._table_name);
                    }
                    else
                    {
                        this._migration.Etl.DisableTableForImport(this._table_name);
                    }
                    //Now you can display table columns.
                    //If the query is valid, then ago the data 
                    this.ViewSourceData(this.viewSourceData);
                    //fill mapping columns too
                    this.FillViewColumnPairs();
                }
                else
                {
                    MessageBox.Show("Zadaný výběrový dotaz je chybný", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Aplikace není připojena ke zdrojovému souboru Access.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Save mapping of columns.
        /// </summary>
        private void btnUseMapping_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.viewColumnPairs.Rows)
            {
                // Cells are read by position: index 1 holds the hidden target column name and
                // index 2 the chosen source.
                this._migration.Etl.SetColumnMappings(_table_name, row.Cells[1].Value.ToString(), row.Cells[2].Value.ToString());
            }
        }

        /// <summary>
        /// Close form.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Test whether configuration file was save, if not then user is asked to save it.
        /// </summary>
        private void TestSaveToFile()
        {
            if (_migration.Etl.Changed != false)
            {
                if (DialogResult.Yes == MessageBox.Show("Konfigurační soubor byl změněn a nebyl uložen. Uložit konfigurační soubor?", string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    this._migration.Etl.SaveToFile();
                }
                else
                {
                    //when is not saved, then restore the XML from file
                    this._migration.Etl.LoadFromFile();
                }
            }
        }

        /// <summary>
        /// Save table order, when this value changed by used when the node was moved in TreeView.
        /// </summary>
        private void SetOrder()
        {
            // Orders are dense and zero-based by tree position; with three nodes, the tables get
            // 0, 1 and 2.
            int order = 0;
            foreach (TreeNode node in this.trwTargetTables.Nodes)
            {
                this._migration.Etl.SetTableOrder(node.Text, order);
                order ++;
            }
        } 

        /// <summary>
        /// Show data information to user.
        /// </summary>
        private void ViewSourceData(DataGridView view)
        {
            if (this._migration.AcSource.Access.Initialized != false)
            {
                if (this._migration.AcSource.Access.TestQuery(this.txtSourceSql.Text) != false)
                {
                    // The preview and the column list both run the text currently in the editor,
                    // not the stored SQL, so an unsaved query can be previewed.
                    DataTable dataTable= this._migration.AcSource.Access.QueryResult(this.txtSourceSql.Text);
                    DataTable columnList = this.SourceQueryColumns(this.txtSourceSql.Text);
                    string columnName;
                    string columnType;
                    foreach (DataRow rs in columnList.Rows)
                    {
                        columnName = rs["ColumnName"].ToString();
                        columnType = rs["DataType"].ToString();
                        // Binary (byte array) columns are dropped from the preview only. The
                        // source query and the configuration are not touched.
                        if (columnType == "System.Byte[]")
                        {
                            //data type blob is not show due unachievable length
                            dataTable.Columns.Remove(columnName);
                        }
                    }  
                    view.DataSource = dataTable;
                }
                else
                {
                    // A query that fails the test clears the preview instead of leaving the
                    // previous table's data.
                    view.DataSource = null;
                }
            }
            else
            {
                view.DataSource = null;
            }
        }

        /// <summary>
        ///  Get column list without system columns.
        /// </summary>
        private DataTable SourceQueryColumns(string source_sql)
        {
            DataTable dtCol = new DataTable();
            DataTable dtRes = new DataTable();
            //list of columns
            dtCol = this._migration.AcSource.Access.QueryColumns(source_sql);
            DataView view = new DataView(dtCol);
            // This keeps only distinct ColumnName/DataType pairs, so each source column appears
            // once in the combobox.
            dtRes = view.ToTable(true, new string[]{"ColumnName", "DataType"});
            //Add columns
            DataRow newrow = dtRes.NewRow();
            // The extra "not defined" row makes the placeholder a valid combobox item.
            // FillViewColumnPairs falls back to it for mappings whose source column the query no
            // longer returns.
            newrow["ColumnName"] = "not defined";
            newrow["DataType"] = "System.Int32";	
            dtRes.Rows.Add(newrow);
            //
            return dtRes;
        }

        /// <summary>
        /// Fill combobox with source columns and current mapped columns.
        /// </summary>
        private void FillViewColumnPairs()
        {
            //data grid view user friendly column mapping - target columns to source.
            //First define column names
            string source_sql = this._migration.Etl.GetSourceSql(_table_name);
            ArrayList columnNames = new ArrayList();
            DataTable gridColumns = this.SourceQueryColumns(source_sql);
            // The columns are rebuilt on every call, so selecting another table does not stack up
            // duplicate columns.
            viewColumnPairs.Columns.Clear();
            //first index
            DataGridViewTextBoxColumn targetCaptionColumn = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn targetColumn = new DataGridViewTextBoxColumn();
            DataGridViewComboBoxColumn sourceColumn = new DataGridViewComboBoxColumn();
            //add columns
            this.viewColumnPairs.Columns.Add(targetCaptionColumn);
            this.viewColumnPairs.Columns.Add(targetColumn);
            this.viewColumnPairs.Columns.Add(sourceColumn);
            //copy columns from targetDataRow
            targetCaptionColumn.HeaderText = "Sloupec databáze NIL2";
            targetCaptionColumn.Visible = true;
            targetCaptionColumn.ReadOnly = true;
            targetCaptionColumn.Name = "target_caption";
            //copy columns from targetDataRow
            targetColumn.HeaderText = "Cílový sloupec";
            targetColumn.Visible = false;
            targetColumn.ReadOnly = false;
            targetColumn.Name = "target";
            //copy columns from targetDataRow
            sourceColumn.HeaderText = "Zdroj dat pro sloupec";
            sourceColumn.Visible = true;
            sourceColumn.ReadOnly = false;
            sourceColumn.Name = "source";
            //fill columns combobox
            foreach (DataRow dataRow in gridColumns.Rows)
            {
                columnNames.Add(dataRow["ColumnName"].ToString());
                sourceColumn.Items.Add(dataRow["ColumnName"].ToString());
            }
            //
            DataRow[] mappedColumns = this._migration.Etl.GetColumnMappings(_table_name);
            foreach (DataRow mappedDataRow in mappedColumns)
            {
                // A combobox cell must hold a value from its Items. A stored source column that is
                // missing from the current query is therefore shown as "not defined".
                if (columnNames.Contains(mappedDataRow["source"].ToString()) != false)
                {
                    // The value order must follow the grid columns added above: caption, target,
                    // source.
                    this.viewColumnPairs.Rows.Add(new string[]{mappedDataRow["target_caption"].ToString(), mappedDataRow["target"].ToString(), mappedDataRow["source"].ToString()});
                }
                else
                {
                    //definition with not defined result
                    this.viewColumnPairs.Rows.Add(new string[]{mappedDataRow["target_caption"].ToString(), mappedDataRow["target"].ToString(), "not defined"});
                }
            }
        }
    }
}
