namespace dp
{
    partial class FormETL
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormETL));
            this.layoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.layoutTargetTables = new System.Windows.Forms.TableLayoutPanel();
            this.boxTargetTables = new System.Windows.Forms.GroupBox();
            this.layoutTableList = new System.Windows.Forms.TableLayoutPanel();
            this.trwTargetTables = new System.Windows.Forms.TreeView();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolsTableButtons = new System.Windows.Forms.ToolStrip();
            this.btnOpenConfig = new System.Windows.Forms.ToolStripButton();
            this.btnNewConfig = new System.Windows.Forms.ToolStripButton();
            this.btnSaveConfig = new System.Windows.Forms.ToolStripButton();
            this.btnAddNode = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteNode = new System.Windows.Forms.ToolStripButton();
            this.btnMoveUp = new System.Windows.Forms.ToolStripButton();
            this.btnMoveDown = new System.Windows.Forms.ToolStripButton();
            this.TabMain = new System.Windows.Forms.TabControl();
            this.tabSourceData = new System.Windows.Forms.TabPage();
            this.boxTable = new System.Windows.Forms.GroupBox();
            this.layoutSourceData = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSourceButtons = new System.Windows.Forms.Panel();
            this.btnUse = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.boxSourceData = new System.Windows.Forms.GroupBox();
            this.viewSourceData = new System.Windows.Forms.DataGridView();
            this.layoutSourceSelectSql = new System.Windows.Forms.TableLayoutPanel();
            this.boxSourceSql = new System.Windows.Forms.GroupBox();
            this.txtSourceSql = new System.Windows.Forms.TextBox();
            this.pnlSelectTable = new System.Windows.Forms.Panel();
            this.checkTableSelect = new System.Windows.Forms.CheckBox();
            this.tabColumnPairs = new System.Windows.Forms.TabPage();
            this.boxTableMap = new System.Windows.Forms.GroupBox();
            this.boxColumnPairs = new System.Windows.Forms.GroupBox();
            this.layoutColumnMappings = new System.Windows.Forms.TableLayoutPanel();
            this.viewColumnPairs = new System.Windows.Forms.DataGridView();
            this.pnlButtonsPairs = new System.Windows.Forms.Panel();
            this.btnUseMapping = new System.Windows.Forms.Button();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.statusMain = new System.Windows.Forms.StatusStrip();
            this.txtConfigFilePath = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.layoutMain.SuspendLayout();
            this.layoutTargetTables.SuspendLayout();
            this.boxTargetTables.SuspendLayout();
            this.layoutTableList.SuspendLayout();
            this.toolsTableButtons.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.tabSourceData.SuspendLayout();
            this.boxTable.SuspendLayout();
            this.layoutSourceData.SuspendLayout();
            this.pnlSourceButtons.SuspendLayout();
            this.boxSourceData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewSourceData)).BeginInit();
            this.layoutSourceSelectSql.SuspendLayout();
            this.boxSourceSql.SuspendLayout();
            this.pnlSelectTable.SuspendLayout();
            this.tabColumnPairs.SuspendLayout();
            this.boxTableMap.SuspendLayout();
            this.boxColumnPairs.SuspendLayout();
            this.layoutColumnMappings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewColumnPairs)).BeginInit();
            this.pnlButtonsPairs.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.statusMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutMain
            // 
            this.layoutMain.ColumnCount = 1;
            this.layoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutMain.Controls.Add(this.layoutTargetTables, 0, 0);
            this.layoutMain.Controls.Add(this.pnlButtons, 0, 1);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Location = new System.Drawing.Point(0, 0);
            this.layoutMain.Name = "layoutMain";
            this.layoutMain.RowCount = 2;
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.layoutMain.Size = new System.Drawing.Size(784, 562);
            this.layoutMain.TabIndex = 0;
            // 
            // layoutTargetTables
            // 
            this.layoutTargetTables.ColumnCount = 2;
            this.layoutTargetTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.layoutTargetTables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutTargetTables.Controls.Add(this.boxTargetTables, 0, 0);
            this.layoutTargetTables.Controls.Add(this.TabMain, 1, 0);
            this.layoutTargetTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutTargetTables.Location = new System.Drawing.Point(3, 3);
            this.layoutTargetTables.Name = "layoutTargetTables";
            this.layoutTargetTables.RowCount = 1;
            this.layoutTargetTables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutTargetTables.Size = new System.Drawing.Size(778, 496);
            this.layoutTargetTables.TabIndex = 0;
            // 
            // boxTargetTables
            // 
            this.boxTargetTables.Controls.Add(this.layoutTableList);
            this.boxTargetTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxTargetTables.Location = new System.Drawing.Point(3, 3);
            this.boxTargetTables.Name = "boxTargetTables";
            this.boxTargetTables.Size = new System.Drawing.Size(244, 490);
            this.boxTargetTables.TabIndex = 0;
            this.boxTargetTables.TabStop = false;
            this.boxTargetTables.Text = "Seznam tabulek:";
            // 
            // layoutTableList
            // 
            this.layoutTableList.ColumnCount = 1;
            this.layoutTableList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutTableList.Controls.Add(this.trwTargetTables, 0, 1);
            this.layoutTableList.Controls.Add(this.toolsTableButtons, 0, 0);
            this.layoutTableList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutTableList.Location = new System.Drawing.Point(3, 16);
            this.layoutTableList.Name = "layoutTableList";
            this.layoutTableList.RowCount = 2;
            this.layoutTableList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutTableList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutTableList.Size = new System.Drawing.Size(238, 471);
            this.layoutTableList.TabIndex = 0;
            // 
            // trwTargetTables
            // 
            this.trwTargetTables.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.trwTargetTables.ImageIndex = 0;
            this.trwTargetTables.ImageList = this.ImageList;
            this.trwTargetTables.Location = new System.Drawing.Point(3, 28);
            this.trwTargetTables.Name = "trwTargetTables";
            this.trwTargetTables.SelectedImageIndex = 0;
            this.trwTargetTables.ShowNodeToolTips = true;
            this.trwTargetTables.Size = new System.Drawing.Size(232, 440);
            this.trwTargetTables.TabIndex = 3;
            this.trwTargetTables.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trwTargetTables_AfterSelect);
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "table2.png");
            // 
            // toolsTableButtons
            // 
            this.toolsTableButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpenConfig,
            this.btnNewConfig,
            this.btnSaveConfig,
            this.btnAddNode,
            this.btnDeleteNode,
            this.btnMoveUp,
            this.btnMoveDown});
            this.toolsTableButtons.Location = new System.Drawing.Point(0, 0);
            this.toolsTableButtons.Name = "toolsTableButtons";
            this.toolsTableButtons.Size = new System.Drawing.Size(238, 25);
            this.toolsTableButtons.TabIndex = 0;
            this.toolsTableButtons.Text = "toolStrip1";
            // 
            // btnOpenConfig
            // 
            this.btnOpenConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpenConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenConfig.Image")));
            this.btnOpenConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenConfig.Name = "btnOpenConfig";
            this.btnOpenConfig.Size = new System.Drawing.Size(23, 22);
            this.btnOpenConfig.Text = "Otevřít konfigurační soubor";
            this.btnOpenConfig.Click += new System.EventHandler(this.btnOpenConfig_Click);
            // 
            // btnNewConfig
            // 
            this.btnNewConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNewConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnNewConfig.Image")));
            this.btnNewConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewConfig.Name = "btnNewConfig";
            this.btnNewConfig.Size = new System.Drawing.Size(23, 22);
            this.btnNewConfig.Text = "Nový konfigurační soubor";
            this.btnNewConfig.Click += new System.EventHandler(this.btnNewConfig_Click);
            // 
            // btnSaveConfig
            // 
            this.btnSaveConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSaveConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveConfig.Image")));
            this.btnSaveConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveConfig.Name = "btnSaveConfig";
            this.btnSaveConfig.Size = new System.Drawing.Size(23, 22);
            this.btnSaveConfig.Text = "Uložit konfigurační soubor";
            this.btnSaveConfig.Click += new System.EventHandler(this.btnSaveConfig_Click);
            // 
            // btnAddNode
            // 
            this.btnAddNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddNode.Image = ((System.Drawing.Image)(resources.GetObject("btnAddNode.Image")));
            this.btnAddNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddNode.Name = "btnAddNode";
            this.btnAddNode.Size = new System.Drawing.Size(23, 22);
            this.btnAddNode.Text = "Přidat tabulku do konfiguračního souboru";
            this.btnAddNode.Click += new System.EventHandler(this.btnAddNode_Click);
            // 
            // btnDeleteNode
            // 
            this.btnDeleteNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteNode.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteNode.Image")));
            this.btnDeleteNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteNode.Name = "btnDeleteNode";
            this.btnDeleteNode.Size = new System.Drawing.Size(23, 22);
            this.btnDeleteNode.Text = "Odebrat tabulku z konfiguračního souboru";
            this.btnDeleteNode.Click += new System.EventHandler(this.btnDeleteNode_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.Image")));
            this.btnMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(23, 22);
            this.btnMoveUp.Text = "Posunout tabulku v pořadí nahoru";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.Image")));
            this.btnMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(23, 22);
            this.btnMoveDown.Text = "Posunout tabulku v pořadí dolů";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // TabMain
            // 
            this.TabMain.Controls.Add(this.tabSourceData);
            this.TabMain.Controls.Add(this.tabColumnPairs);
            this.TabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabMain.Location = new System.Drawing.Point(253, 3);
            this.TabMain.Name = "TabMain";
            this.TabMain.SelectedIndex = 0;
            this.TabMain.Size = new System.Drawing.Size(522, 490);
            this.TabMain.TabIndex = 1;
            // 
            // tabSourceData
            // 
            this.tabSourceData.Controls.Add(this.boxTable);
            this.tabSourceData.Location = new System.Drawing.Point(4, 22);
            this.tabSourceData.Name = "tabSourceData";
            this.tabSourceData.Padding = new System.Windows.Forms.Padding(3);
            this.tabSourceData.Size = new System.Drawing.Size(514, 464);
            this.tabSourceData.TabIndex = 0;
            this.tabSourceData.Text = "Zdroj dat";
            this.tabSourceData.UseVisualStyleBackColor = true;
            // 
            // boxTable
            // 
            this.boxTable.Controls.Add(this.layoutSourceData);
            this.boxTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxTable.Location = new System.Drawing.Point(3, 3);
            this.boxTable.Name = "boxTable";
            this.boxTable.Size = new System.Drawing.Size(508, 458);
            this.boxTable.TabIndex = 0;
            this.boxTable.TabStop = false;
            // 
            // layoutSourceData
            // 
            this.layoutSourceData.ColumnCount = 1;
            this.layoutSourceData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutSourceData.Controls.Add(this.pnlSourceButtons, 0, 1);
            this.layoutSourceData.Controls.Add(this.boxSourceData, 0, 2);
            this.layoutSourceData.Controls.Add(this.layoutSourceSelectSql, 0, 0);
            this.layoutSourceData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutSourceData.Location = new System.Drawing.Point(3, 16);
            this.layoutSourceData.Name = "layoutSourceData";
            this.layoutSourceData.RowCount = 3;
            this.layoutSourceData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutSourceData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.layoutSourceData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutSourceData.Size = new System.Drawing.Size(502, 439);
            this.layoutSourceData.TabIndex = 1;
            // 
            // pnlSourceButtons
            // 
            this.pnlSourceButtons.Controls.Add(this.btnUse);
            this.pnlSourceButtons.Controls.Add(this.btnTest);
            this.pnlSourceButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSourceButtons.Location = new System.Drawing.Point(3, 205);
            this.pnlSourceButtons.Name = "pnlSourceButtons";
            this.pnlSourceButtons.Size = new System.Drawing.Size(496, 29);
            this.pnlSourceButtons.TabIndex = 1;
            // 
            // btnUse
            // 
            this.btnUse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUse.Location = new System.Drawing.Point(334, 3);
            this.btnUse.Name = "btnUse";
            this.btnUse.Size = new System.Drawing.Size(75, 23);
            this.btnUse.TabIndex = 5;
            this.btnUse.Text = "Použít";
            this.btnUse.UseVisualStyleBackColor = true;
            this.btnUse.Click += new System.EventHandler(this.btnUse_Click);
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Location = new System.Drawing.Point(415, 3);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 23);
            this.btnTest.TabIndex = 4;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // boxSourceData
            // 
            this.boxSourceData.Controls.Add(this.viewSourceData);
            this.boxSourceData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxSourceData.Location = new System.Drawing.Point(3, 240);
            this.boxSourceData.Name = "boxSourceData";
            this.boxSourceData.Size = new System.Drawing.Size(496, 196);
            this.boxSourceData.TabIndex = 2;
            this.boxSourceData.TabStop = false;
            this.boxSourceData.Text = "Náhled na vybraná data:";
            // 
            // viewSourceData
            // 
            this.viewSourceData.AllowUserToAddRows = false;
            this.viewSourceData.AllowUserToDeleteRows = false;
            this.viewSourceData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.viewSourceData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewSourceData.Location = new System.Drawing.Point(3, 16);
            this.viewSourceData.Name = "viewSourceData";
            this.viewSourceData.ReadOnly = true;
            this.viewSourceData.Size = new System.Drawing.Size(490, 177);
            this.viewSourceData.TabIndex = 0;
            // 
            // layoutSourceSelectSql
            // 
            this.layoutSourceSelectSql.ColumnCount = 1;
            this.layoutSourceSelectSql.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutSourceSelectSql.Controls.Add(this.boxSourceSql, 0, 1);
            this.layoutSourceSelectSql.Controls.Add(this.pnlSelectTable, 0, 0);
            this.layoutSourceSelectSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutSourceSelectSql.Location = new System.Drawing.Point(3, 3);
            this.layoutSourceSelectSql.Name = "layoutSourceSelectSql";
            this.layoutSourceSelectSql.RowCount = 2;
            this.layoutSourceSelectSql.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.layoutSourceSelectSql.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutSourceSelectSql.Size = new System.Drawing.Size(496, 196);
            this.layoutSourceSelectSql.TabIndex = 3;
            // 
            // boxSourceSql
            // 
            this.boxSourceSql.Controls.Add(this.txtSourceSql);
            this.boxSourceSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxSourceSql.Location = new System.Drawing.Point(3, 33);
            this.boxSourceSql.Name = "boxSourceSql";
            this.boxSourceSql.Size = new System.Drawing.Size(490, 160);
            this.boxSourceSql.TabIndex = 1;
            this.boxSourceSql.TabStop = false;
            this.boxSourceSql.Text = "Výběr dat pro migraci:";
            // 
            // txtSourceSql
            // 
            this.txtSourceSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSourceSql.Location = new System.Drawing.Point(3, 16);
            this.txtSourceSql.Multiline = true;
            this.txtSourceSql.Name = "txtSourceSql";
            this.txtSourceSql.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSourceSql.Size = new System.Drawing.Size(484, 141);
            this.txtSourceSql.TabIndex = 0;
            // 
            // pnlSelectTable
            // 
            this.pnlSelectTable.Controls.Add(this.checkTableSelect);
            this.pnlSelectTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSelectTable.Location = new System.Drawing.Point(3, 3);
            this.pnlSelectTable.Name = "pnlSelectTable";
            this.pnlSelectTable.Size = new System.Drawing.Size(490, 24);
            this.pnlSelectTable.TabIndex = 0;
            // 
            // checkTableSelect
            // 
            this.checkTableSelect.AutoSize = true;
            this.checkTableSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkTableSelect.Location = new System.Drawing.Point(0, 0);
            this.checkTableSelect.Name = "checkTableSelect";
            this.checkTableSelect.Size = new System.Drawing.Size(490, 24);
            this.checkTableSelect.TabIndex = 0;
            this.checkTableSelect.Text = "migrovat data tabulky";
            this.checkTableSelect.UseVisualStyleBackColor = true;
            // 
            // tabColumnPairs
            // 
            this.tabColumnPairs.Controls.Add(this.boxTableMap);
            this.tabColumnPairs.Location = new System.Drawing.Point(4, 22);
            this.tabColumnPairs.Name = "tabColumnPairs";
            this.tabColumnPairs.Padding = new System.Windows.Forms.Padding(3);
            this.tabColumnPairs.Size = new System.Drawing.Size(514, 464);
            this.tabColumnPairs.TabIndex = 1;
            this.tabColumnPairs.Text = "Mapování sloupců";
            this.tabColumnPairs.UseVisualStyleBackColor = true;
            // 
            // boxTableMap
            // 
            this.boxTableMap.Controls.Add(this.boxColumnPairs);
            this.boxTableMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxTableMap.Location = new System.Drawing.Point(3, 3);
            this.boxTableMap.Name = "boxTableMap";
            this.boxTableMap.Size = new System.Drawing.Size(508, 458);
            this.boxTableMap.TabIndex = 0;
            this.boxTableMap.TabStop = false;
            // 
            // boxColumnPairs
            // 
            this.boxColumnPairs.Controls.Add(this.layoutColumnMappings);
            this.boxColumnPairs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxColumnPairs.Location = new System.Drawing.Point(3, 16);
            this.boxColumnPairs.Name = "boxColumnPairs";
            this.boxColumnPairs.Size = new System.Drawing.Size(502, 439);
            this.boxColumnPairs.TabIndex = 1;
            this.boxColumnPairs.TabStop = false;
            this.boxColumnPairs.Text = "Určení párů cílový a zdrojový sloupec:";
            // 
            // layoutColumnMappings
            // 
            this.layoutColumnMappings.ColumnCount = 1;
            this.layoutColumnMappings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutColumnMappings.Controls.Add(this.viewColumnPairs, 0, 0);
            this.layoutColumnMappings.Controls.Add(this.pnlButtonsPairs, 0, 1);
            this.layoutColumnMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutColumnMappings.Location = new System.Drawing.Point(3, 16);
            this.layoutColumnMappings.Name = "layoutColumnMappings";
            this.layoutColumnMappings.RowCount = 2;
            this.layoutColumnMappings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutColumnMappings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.layoutColumnMappings.Size = new System.Drawing.Size(496, 420);
            this.layoutColumnMappings.TabIndex = 0;
            // 
            // viewColumnPairs
            // 
            this.viewColumnPairs.AllowUserToAddRows = false;
            this.viewColumnPairs.AllowUserToDeleteRows = false;
            this.viewColumnPairs.AllowUserToResizeRows = false;
            this.viewColumnPairs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.viewColumnPairs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.viewColumnPairs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewColumnPairs.Location = new System.Drawing.Point(3, 3);
            this.viewColumnPairs.Name = "viewColumnPairs";
            this.viewColumnPairs.Size = new System.Drawing.Size(490, 379);
            this.viewColumnPairs.TabIndex = 1;
            // 
            // pnlButtonsPairs
            // 
            this.pnlButtonsPairs.Controls.Add(this.btnUseMapping);
            this.pnlButtonsPairs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtonsPairs.Location = new System.Drawing.Point(3, 388);
            this.pnlButtonsPairs.Name = "pnlButtonsPairs";
            this.pnlButtonsPairs.Size = new System.Drawing.Size(490, 29);
            this.pnlButtonsPairs.TabIndex = 2;
            // 
            // btnUseMapping
            // 
            this.btnUseMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUseMapping.Location = new System.Drawing.Point(412, 3);
            this.btnUseMapping.Name = "btnUseMapping";
            this.btnUseMapping.Size = new System.Drawing.Size(75, 23);
            this.btnUseMapping.TabIndex = 6;
            this.btnUseMapping.Text = "Použít";
            this.btnUseMapping.UseVisualStyleBackColor = true;
            this.btnUseMapping.Click += new System.EventHandler(this.btnUseMapping_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.statusMain);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.Location = new System.Drawing.Point(3, 505);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(778, 54);
            this.pnlButtons.TabIndex = 1;
            // 
            // statusMain
            // 
            this.statusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtConfigFilePath});
            this.statusMain.Location = new System.Drawing.Point(0, 32);
            this.statusMain.Name = "statusMain";
            this.statusMain.Size = new System.Drawing.Size(778, 22);
            this.statusMain.TabIndex = 3;
            this.statusMain.Text = "statusStrip1";
            // 
            // txtConfigFilePath
            // 
            this.txtConfigFilePath.Name = "txtConfigFilePath";
            this.txtConfigFilePath.Size = new System.Drawing.Size(0, 17);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(700, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormETL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.layoutMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormETL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Definice přenosu dat tabulek";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormETL_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormETL_KeyDown);
            this.layoutMain.ResumeLayout(false);
            this.layoutTargetTables.ResumeLayout(false);
            this.boxTargetTables.ResumeLayout(false);
            this.layoutTableList.ResumeLayout(false);
            this.layoutTableList.PerformLayout();
            this.toolsTableButtons.ResumeLayout(false);
            this.toolsTableButtons.PerformLayout();
            this.TabMain.ResumeLayout(false);
            this.tabSourceData.ResumeLayout(false);
            this.boxTable.ResumeLayout(false);
            this.layoutSourceData.ResumeLayout(false);
            this.pnlSourceButtons.ResumeLayout(false);
            this.boxSourceData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewSourceData)).EndInit();
            this.layoutSourceSelectSql.ResumeLayout(false);
            this.boxSourceSql.ResumeLayout(false);
            this.boxSourceSql.PerformLayout();
            this.pnlSelectTable.ResumeLayout(false);
            this.pnlSelectTable.PerformLayout();
            this.tabColumnPairs.ResumeLayout(false);
            this.boxTableMap.ResumeLayout(false);
            this.boxColumnPairs.ResumeLayout(false);
            this.layoutColumnMappings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewColumnPairs)).EndInit();
            this.pnlButtonsPairs.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.statusMain.ResumeLayout(false);
            this.statusMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layoutMain;
        private System.Windows.Forms.TableLayoutPanel layoutTargetTables;
        private System.Windows.Forms.GroupBox boxTargetTables;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TabControl TabMain;
        private System.Windows.Forms.TabPage tabColumnPairs;
        private System.Windows.Forms.ImageList ImageList;
        private System.Windows.Forms.TabPage tabSourceData;
        private System.Windows.Forms.GroupBox boxTable;
        private System.Windows.Forms.TableLayoutPanel layoutSourceData;
        private System.Windows.Forms.Panel pnlSourceButtons;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.GroupBox boxSourceData;
        private System.Windows.Forms.DataGridView viewSourceData;
        private System.Windows.Forms.TableLayoutPanel layoutSourceSelectSql;
        private System.Windows.Forms.GroupBox boxSourceSql;
        private System.Windows.Forms.Panel pnlSelectTable;
        private System.Windows.Forms.CheckBox checkTableSelect;
        private System.Windows.Forms.GroupBox boxTableMap;
        private System.Windows.Forms.GroupBox boxColumnPairs;
        private System.Windows.Forms.TableLayoutPanel layoutColumnMappings;
        private System.Windows.Forms.DataGridView viewColumnPairs;
        private System.Windows.Forms.Panel pnlButtonsPairs;
        private System.Windows.Forms.TextBox txtSourceSql;
        private System.Windows.Forms.TableLayoutPanel layoutTableList;
        private System.Windows.Forms.TreeView trwTargetTables;
        private System.Windows.Forms.ToolStrip toolsTableButtons;
        private System.Windows.Forms.ToolStripButton btnAddNode;
        private System.Windows.Forms.ToolStripButton btnDeleteNode;
        private System.Windows.Forms.ToolStripButton btnOpenConfig;
        private System.Windows.Forms.ToolStripButton btnSaveConfig;
        private System.Windows.Forms.ToolStripButton btnMoveUp;
        private System.Windows.Forms.ToolStripButton btnMoveDown;
        private System.Windows.Forms.StatusStrip statusMain;
        private System.Windows.Forms.ToolStripStatusLabel txtConfigFilePath;
        private System.Windows.Forms.ToolStripButton btnNewConfig;
        private System.Windows.Forms.Button btnUse;
        private System.Windows.Forms.Button btnUseMapping;
    }
}
