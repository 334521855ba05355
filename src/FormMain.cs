/*
 * Main window of a data migration tool. The left grid lists plots from a source project, either an
 * Access file or a PostgreSQL database, and the right grid lists plots in a target PostgreSQL
 * database. Menu items and toolbar buttons are thin handlers, and each menu/button pair calls the
 * same private method. All data actions go through the single DataMigration object created in
 * Initialize, which owns the source readers (AcSource, PgSource), the target (PgTarget) and both
 * grids. Actions that need a connection check the matching Initialized flag first and otherwise
 * only show an information message. Application settings are initialized at startup and saved when
 * the form closes.
 */
namespace dp {
	using System;
	using System.Drawing;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
    using System.Threading;

    public class FormMain : Form
	{
        #region Fields

        /// <summary>
        /// Container for designer components; Dispose releases it only when disposing is true and
        /// the field is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip MenuMain;
        private System.Windows.Forms.ToolStripMenuItem itemApplication;
        private System.Windows.Forms.ToolStripMenuItem itemClose;
        private System.Windows.Forms.TableLayoutPanel LayoutMain;
        private System.Windows.Forms.Panel pnlTargetPlotList;
        private System.Windows.Forms.StatusStrip statusTargetPlotList;
        private System.Windows.Forms.ToolStrip toolTargetPlotList;
        private System.Windows.Forms.ToolStripButton btnOpenTargetPlotList;
        private System.Windows.Forms.Panel pnlSourcePlotList;
        private System.Windows.Forms.StatusStrip statusSourcePlotList;
        private System.Windows.Forms.ToolStrip toolSourcePlotList;
        private System.Windows.Forms.ToolStripButton btnOpenSourcePlotList;
        private System.Windows.Forms.GroupBox boxSourcePlotList;
        private System.Windows.Forms.DataGridView viewSourcePlotList;
        private System.Windows.Forms.ToolStripMenuItem itemOpenSourcePlotList;
        private System.Windows.Forms.ToolStripMenuItem itemOpenTargetPlotList;
        private System.Windows.Forms.ToolStripSeparator itemSeparator1;
        private System.Windows.Forms.ToolStripMenuItem itemData;
        private System.Windows.Forms.ToolStripMenuItem itemConfiguration;
        private System.Windows.Forms.ToolStripMenuItem itemHelp;
        private System.Windows.Forms.ToolStripStatusLabel statusTargetDatabase;
        private System.Windows.Forms.ToolStripStatusLabel statusSourceFile;
        private System.Windows.Forms.GroupBox boxTargetPlotList;
        private System.Windows.Forms.DataGridView viewTargetPlotList;
        private System.Windows.Forms.ToolStripMenuItem itemColumnMapping;
        private System.Windows.Forms.ToolStripButton btnImportData;
        private System.Windows.Forms.ToolStripMenuItem itemDeleteTargetPlot;
        private System.Windows.Forms.ToolStripMenuItem itemShowHelp;
        private System.Windows.Forms.ToolStripSeparator itemSeparator4;
        private System.Windows.Forms.ToolStripMenuItem itemAbout;
        private System.Windows.Forms.ToolStripButton btnDeleteTargetPlot;
        private System.Windows.Forms.ToolStripMenuItem itemImportData;
        private System.Windows.Forms.ToolStripButton btnRefreshTargetPlotList;
        private System.Windows.Forms.ToolStripMenuItem itemOpenManagement;
        private System.Windows.Forms.ToolStripMenuItem itemRefreshTargetPlotList;
        private System.Windows.Forms.ToolStripButton btnOpenManagement;
        private System.Windows.Forms.ToolStripMenuItem itemImportPhoto;
        private System.Windows.Forms.ToolStripButton btnCheckAll;
        private System.Windows.Forms.ToolStripSeparator itemSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemShowData;
        private System.Windows.Forms.ToolStripSeparator itemSeparator3;
        private System.Windows.Forms.ToolStripButton btnShowData;

        /// <summary>
        /// The shared state behind every data action. It is set once in Initialize and never
        /// replaced in this class, so every handler reaches the same source readers, target and
        /// grids through it.
        /// </summary>
        private DataMigration _migration;

        #endregion

        #region Methods

        /// <summary>
        /// Releases the component container only on an explicit dispose (disposing true), then
        /// always lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: a two-column TableLayoutPanel at 50% each, with the source
        /// panel in column 0 and the target panel in column 1. Each panel holds a toolbar, a grid
        /// inside a group box and a status strip. Layout is suspended on every container before
        /// configuration and resumed at the end, so the controls are laid out once. The grids allow
        /// no user-added or user-deleted rows and select at most one whole row at a time. The
        /// shortcut keys set here (F3 for the target connection, Ctrl+O for the Access source) are
        /// the ones the information messages tell the user to press.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.MenuMain = new System.Windows.Forms.MenuStrip();
            this.itemApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenSourcePlotList = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenTargetPlotList = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.itemData = new System.Windows.Forms.ToolStripMenuItem();
            this.itemImportData = new System.Windows.Forms.ToolStripMenuItem();
            this.itemImportPhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemRefreshTargetPlotList = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShowData = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemDeleteTargetPlot = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.itemColumnMapping = new System.Windows.Forms.ToolStripMenuItem();
            this.itemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShowHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.itemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.LayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlTargetPlotList = new System.Windows.Forms.Panel();
            this.boxTargetPlotList = new System.Windows.Forms.GroupBox();
            this.viewTargetPlotList = new System.Windows.Forms.DataGridView();
            this.statusTargetPlotList = new System.Windows.Forms.StatusStrip();
            this.statusTargetDatabase = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTargetPlotList = new System.Windows.Forms.ToolStrip();
            this.btnOpenTargetPlotList = new System.Windows.Forms.ToolStripButton();
            this.btnRefreshTargetPlotList = new System.Windows.Forms.ToolStripButton();
            this.btnShowData = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteTargetPlot = new System.Windows.Forms.ToolStripButton();
            this.pnlSourcePlotList = new System.Windows.Forms.Panel();
            this.boxSourcePlotList = new System.Windows.Forms.GroupBox();
            this.viewSourcePlotList = new System.Windows.Forms.DataGridView();
            this.statusSourcePlotList = new System.Windows.Forms.StatusStrip();
            this.statusSourceFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolSourcePlotList = new System.Windows.Forms.ToolStrip();
            this.btnOpenSourcePlotList = new System.Windows.Forms.ToolStripButton();
            this.btnOpenManagement = new System.Windows.Forms.ToolStripButton();
            this.btnCheckAll = new System.Windows.Forms.ToolStripButton();
            this.btnImportData = new System.Windows.Forms.ToolStripButton();
            this.MenuMain.SuspendLayout();
            this.LayoutMain.SuspendLayout();
            this.pnlTargetPlotList.SuspendLayout();
            this.boxTargetPlotList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewTargetPlotList)).BeginInit();
            this.statusTargetPlotList.SuspendLayout();
            this.toolTargetPlotList.SuspendLayout();
            this.pnlSourcePlotList.SuspendLayout();
            this.boxSourcePlotList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewSourcePlotList)).BeginInit();
            this.statusSourcePlotList.SuspendLayout();
            this.toolSourcePlotList.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuMain
            // 
            this.MenuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemApplication,
            this.itemData,
            this.itemConfiguration,
            this.itemHelp});
            this.MenuMain.Location = new System.Drawing.Point(0, 0);
            this.MenuMain.Name = "MenuMain";
            this.MenuMain.Size = new System.Drawing.Size(984, 24);
            this.MenuMain.TabIndex = 0;
            this.MenuMain.Text = "menuStrip1";
            // 
            // itemApplication
            // 
            this.itemApplication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemOpenSourcePlotList,
            this.itemOpenManagement,
            this.itemOpenTargetPlotList,
            this.itemSeparator1,
            this.itemClose});
            this.itemApplication.Name = "itemApplication";
            this.itemApplication.Size = new System.Drawing.Size(64, 20);
            this.itemApplication.Text = "Aplikace";
            // 
            // itemOpenSourcePlotList
            // 
            this.itemOpenSourcePlotList.Image = ((System.Drawing.Image)(resources.GetObject("itemOpenSourcePlotList.Image")));
            this.itemOpenSourcePlotList.Name = "itemOpenSourcePlotList";
            this.itemOpenSourcePlotList.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.itemOpenSourcePlotList.Size = new System.Drawing.Size(259, 22);
            this.itemOpenSourcePlotList.Text = "Otevřít zdroj dat...";
            this.itemOpenSourcePlotList.Click += new System.EventHandler(this.itemOpenSourcePlotList_Click);
            // 
            // itemOpenManagement
            // 
            this.itemOpenManagement.Image = ((System.Drawing.Image)(resources.GetObject("itemOpenManagement.Image")));
            this.itemOpenManagement.Name = "itemOpenManagement";
            this.itemOpenManagement.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.itemOpenManagement.Size = new System.Drawing.Size(259, 22);
            this.itemOpenManagement.Text = "Otevřít management projektů...";
            this.itemOpenManagement.Click += new System.EventHandler(this.itemOpenManagement_Click);
            // 
            // itemOpenTargetPlotList
            // 
            this.itemOpenTargetPlotList.Image = ((System.Drawing.Image)(resources.GetObject("itemOpenTargetPlotList.Image")));
            this.itemOpenTargetPlotList.Name = "itemOpenTargetPlotList";
            this.itemOpenTargetPlotList.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.itemOpenTargetPlotList.Size = new System.Drawing.Size(259, 22);
            this.itemOpenTargetPlotList.Text = "Připojit cílovou databázi...";
            this.itemOpenTargetPlotList.Click += new System.EventHandler(this.itemOpenTargetPlotList_Click);
            // 
            // itemSeparator1
            // 
            this.itemSeparator1.Name = "itemSeparator1";
            this.itemSeparator1.Size = new System.Drawing.Size(256, 6);
            // 
            // itemClose
            // 
            this.itemClose.Image = ((System.Drawing.Image)(resources.GetObject("itemClose.Image")));
            this.itemClose.Name = "itemClose";
            this.itemClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.itemClose.Size = new System.Drawing.Size(259, 22);
            this.itemClose.Text = "Konec";
            this.itemClose.Click += new System.EventHandler(this.itemClose_Click);
            // 
            // itemData
            // 
            this.itemData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemImportData,
            this.itemImportPhoto,
            this.itemSeparator2,
            this.itemRefreshTargetPlotList,
            this.itemShowData,
            this.itemSeparator3,
            this.itemDeleteTargetPlot});
            this.itemData.Name = "itemData";
            this.itemData.Size = new System.Drawing.Size(43, 20);
            this.itemData.Text = "Data";
            // 
            // itemImportData
            // 
            this.itemImportData.Image = ((System.Drawing.Image)(resources.GetObject("itemImportData.Image")));
            this.itemImportData.Name = "itemImportData";
            this.itemImportData.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.itemImportData.Size = new System.Drawing.Size(308, 22);
            this.itemImportData.Text = "Importovat plochy do databáze";
            this.itemImportData.Click += new System.EventHandler(this.itemImportData_Click);
            // 
            // itemImportPhoto
            // 
            this.itemImportPhoto.Image = ((System.Drawing.Image)(resources.GetObject("itemImportPhoto.Image")));
            this.itemImportPhoto.Name = "itemImportPhoto";
            this.itemImportPhoto.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.itemImportPhoto.Size = new System.Drawing.Size(308, 22);
            this.itemImportPhoto.Text = "Importovat fotografie ploch...";
            this.itemImportPhoto.Click += new System.EventHandler(this.itemImportPhoto_Click);
            // 
            // itemSeparator2
            // 
            this.itemSeparator2.Name = "itemSeparator2";
            this.itemSeparator2.Size = new System.Drawing.Size(305, 6);
            // 
            // itemRefreshTargetPlotList
            // 
            this.itemRefreshTargetPlotList.Image = ((System.Drawing.Image)(resources.GetObject("itemRefreshTargetPlotList.Image")));
            this.itemRefreshTargetPlotList.Name = "itemRefreshTargetPlotList";
            this.itemRefreshTargetPlotList.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.itemRefreshTargetPlotList.Size = new System.Drawing.Size(308, 22);
            this.itemRefreshTargetPlotList.Text = "Načíst seznam ploch cílové databáze";
            this.itemRefreshTargetPlotList.Click += new System.EventHandler(this.itemRefreshTargetPlotList_Click);
            // 
            // itemShowData
            // 
            this.itemShowData.Image = ((System.Drawing.Image)(resources.GetObject("itemShowData.Image")));
            this.itemShowData.Name = "itemShowData";
            this.itemShowData.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.itemShowData.Size = new System.Drawing.Size(308, 22);
            this.itemShowData.Text = "Prohlížet data inventarizační plochy...";
            this.itemShowData.Click += new System.EventHandler(this.itemShowData_Click);
            // 
            // itemSeparator3
            // 
            this.itemSeparator3.Name = "itemSeparator3";
            this.itemSeparator3.Size = new System.Drawing.Size(305, 6);
            // 
            // itemDeleteTargetPlot
            // 
            this.itemDeleteTargetPlot.Image = ((System.Drawing.Image)(resources.GetObject("itemDeleteTargetPlot.Image")));
            this.itemDeleteTargetPlot.Name = "itemDeleteTargetPlot";
            this.itemDeleteTargetPlot.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.itemDeleteTargetPlot.Size = new System.Drawing.Size(308, 22);
            this.itemDeleteTargetPlot.Text = "Smazat plochu v cílové databázi";
            this.itemDeleteTargetPlot.Click += new System.EventHandler(this.itemDeleteTargetPlot_Click);
            // 
            // itemConfiguration
            // 
            this.itemConfiguration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemColumnMapping});
            this.itemConfiguration.Name = "itemConfiguration";
            this.itemConfiguration.Size = new System.Drawing.Size(71, 20);
            this.itemConfiguration.Text = "Nastavení";
            // 
            // itemColumnMapping
            // 
            this.itemColumnMapping.Image = ((System.Drawing.Image)(resources.GetObject("itemColumnMapping.Image")));
            this.itemColumnMapping.Name = "itemColumnMapping";
            this.itemColumnMapping.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.itemColumnMapping.Size = new System.Drawing.Size(232, 22);
            this.itemColumnMapping.Text = "Konfigurace přenosu dat...";
            this.itemColumnMapping.Click += new System.EventHandler(this.itemColumnMapping_Click);
            // 
            // itemHelp
            // 
            this.itemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemShowHelp,
            this.itemSeparator4,
            this.itemAbout});
            this.itemHelp.Name = "itemHelp";
            this.itemHelp.Size = new System.Drawing.Size(73, 20);
            this.itemHelp.Text = "Nápověda";
            // 
            // itemShowHelp
            // 
            this.itemShowHelp.Image = ((System.Drawing.Image)(resources.GetObject("itemShowHelp.Image")));
            this.itemShowHelp.Name = "itemShowHelp";
            this.itemShowHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.itemShowHelp.Size = new System.Drawing.Size(201, 22);
            this.itemShowHelp.Text = "Zobrazit nápovědu...";
            this.itemShowHelp.Click += new System.EventHandler(this.itemShowHelp_Click);
            // 
            // itemSeparator4
            // 
            this.itemSeparator4.Name = "itemSeparator4";
            this.itemSeparator4.Size = new System.Drawing.Size(198, 6);
            // 
            // itemAbout
            // 
            this.itemAbout.Image = ((System.Drawing.Image)(resources.GetObject("itemAbout.Image")));
            this.itemAbout.Name = "itemAbout";
            this.itemAbout.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.itemAbout.Size = new System.Drawing.Size(201, 22);
            this.itemAbout.Text = "O aplikaci...";
            this.itemAbout.Click += new System.EventHandler(this.itemAbout_Click);
            // 
            // LayoutMain
            // 
            this.LayoutMain.ColumnCount = 2;
            this.LayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.LayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.LayoutMain.Controls.Add(this.pnlTargetPlotList, 1, 0);
            this.LayoutMain.Controls.Add(this.pnlSourcePlotList, 0, 0);
            this.LayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutMain.Location = new System.Drawing.Point(0, 24);
            this.LayoutMain.Name = "LayoutMain";
            this.LayoutMain.RowCount = 1;
            this.LayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.LayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.LayoutMain.Size = new System.Drawing.Size(984, 738);
            this.LayoutMain.TabIndex = 2;
            // 
            // pnlTargetPlotList
            // 
            this.pnlTargetPlotList.Controls.Add(this.boxTargetPlotList);
            this.pnlTargetPlotList.Controls.Add(this.statusTargetPlotList);
            this.pnlTargetPlotList.Controls.Add(this.toolTargetPlotList);
            this.pnlTargetPlotList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTargetPlotList.Location = new System.Drawing.Point(495, 3);
            this.pnlTargetPlotList.Name = "pnlTargetPlotList";
            this.pnlTargetPlotList.Size = new System.Drawing.Size(486, 732);
            this.pnlTargetPlotList.TabIndex = 1;
            // 
            // boxTargetPlotList
            // 
            this.boxTargetPlotList.Controls.Add(this.viewTargetPlotList);
            this.boxTargetPlotList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxTargetPlotList.Location = new System.Drawing.Point(0, 25);
            this.boxTargetPlotList.Name = "boxTargetPlotList";
            this.boxTargetPlotList.Size = new System.Drawing.Size(486, 685);
            this.boxTargetPlotList.TabIndex = 4;
            this.boxTargetPlotList.TabStop = false;
            this.boxTargetPlotList.Text = "Databáze NIL2:";
            // 
            // viewTargetPlotList
            // 
            this.viewTargetPlotList.AllowUserToAddRows = false;
            this.viewTargetPlotList.AllowUserToDeleteRows = false;
            this.viewTargetPlotList.AllowUserToResizeRows = false;
            this.viewTargetPlotList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.viewTargetPlotList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.viewTargetPlotList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewTargetPlotList.Location = new System.Drawing.Point(3, 16);
            this.viewTargetPlotList.MultiSelect = false;
            this.viewTargetPlotList.Name = "viewTargetPlotList";
            this.viewTargetPlotList.RowHeadersVisible = false;
            this.viewTargetPlotList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.viewTargetPlotList.Size = new System.Drawing.Size(480, 666);
            this.viewTargetPlotList.TabIndex = 0;
            // 
            // statusTargetPlotList
            // 
            this.statusTargetPlotList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusTargetDatabase});
            this.statusTargetPlotList.Location = new System.Drawing.Point(0, 710);
            this.statusTargetPlotList.Name = "statusTargetPlotList";
            this.statusTargetPlotList.Size = new System.Drawing.Size(486, 22);
            this.statusTargetPlotList.TabIndex = 2;
            this.statusTargetPlotList.Text = "statusStrip1";
            // 
            // statusTargetDatabase
            // 
            this.statusTargetDatabase.Name = "statusTargetDatabase";
            this.statusTargetDatabase.Size = new System.Drawing.Size(0, 17);
            // 
            // toolTargetPlotList
            // 
            this.toolTargetPlotList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpenTargetPlotList,
            this.btnRefreshTargetPlotList,
            this.btnShowData,
            this.btnDeleteTargetPlot});
            this.toolTargetPlotList.Location = new System.Drawing.Point(0, 0);
            this.toolTargetPlotList.Name = "toolTargetPlotList";
            this.toolTargetPlotList.Size = new System.Drawing.Size(486, 25);
            this.toolTargetPlotList.TabIndex = 0;
            this.toolTargetPlotList.Text = "toolStrip2";
            // 
            // btnOpenTargetPlotList
            // 
            this.btnOpenTargetPlotList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpenTargetPlotList.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenTargetPlotList.Image")));
            this.btnOpenTargetPlotList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenTargetPlotList.Name = "btnOpenTargetPlotList";
            this.btnOpenTargetPlotList.Size = new System.Drawing.Size(23, 22);
            this.btnOpenTargetPlotList.Text = "Připojit cílovou databázi...";
            this.btnOpenTargetPlotList.Click += new System.EventHandler(this.btnOpenTargetPlotList_Click);
            // 
            // btnRefreshTargetPlotList
            // 
            this.btnRefreshTargetPlotList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefreshTargetPlotList.Image = ((System.Drawing.Image)(resources.GetObject("btnRefreshTargetPlotList.Image")));
            this.btnRefreshTargetPlotList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefreshTargetPlotList.Name = "btnRefreshTargetPlotList";
            this.btnRefreshTargetPlotList.Size = new System.Drawing.Size(23, 22);
            this.btnRefreshTargetPlotList.Text = "Načíst seznam ploch cílové databáze";
            this.btnRefreshTargetPlotList.Click += new System.EventHandler(this.btnRefreshTargetPlotList_Click);
            // 
            // btnShowData
            // 
            this.btnShowData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnShowData.Image = ((System.Drawing.Image)(resources.GetObject("btnShowData.Image")));
            this.btnShowData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowData.Name = "btnShowData";
            this.btnShowData.Size = new System.Drawing.Size(23, 22);
            this.btnShowData.Text = "Prohlížet data inventarizační plochy...";
            this.btnShowData.Click += new System.EventHandler(this.btnShowData_Click);
            // 
            // btnDeleteTargetPlot
            // 
            this.btnDeleteTargetPlot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteTargetPlot.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteTargetPlot.Image")));
            this.btnDeleteTargetPlot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteTargetPlot.Name = "btnDeleteTargetPlot";
            this.btnDeleteTargetPlot.Size = new System.Drawing.Size(23, 22);
            this.btnDeleteTargetPlot.Text = "Smazat plochu v cílové databázi";
            this.btnDeleteTargetPlot.Click += new System.EventHandler(this.btnDeleteTargetPlot_Click);
            // 
            // pnlSourcePlotList
            // 
            this.pnlSourcePlotList.Controls.Add(this.boxSourcePlotList);
            this.pnlSourcePlotList.Controls.Add(this.statusSourcePlotList);
            this.pnlSourcePlotList.Controls.Add(this.toolSourcePlotList);
            this.pnlSourcePlotList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSourcePlotList.Location = new System.Drawing.Point(3, 3);
            this.pnlSourcePlotList.Name = "pnlSourcePlotList";
            this.pnlSourcePlotList.Size = new System.Drawing.Size(486, 732);
            this.pnlSourcePlotList.TabIndex = 0;
            // 
            // boxSourcePlotList
            // 
            this.boxSourcePlotList.Controls.Add(this.viewSourcePlotList);
            this.boxSourcePlotList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxSourcePlotList.Location = new System.Drawing.Point(0, 25);
            this.boxSourcePlotList.Name = "boxSourcePlotList";
            this.boxSourcePlotList.Size = new System.Drawing.Size(486, 685);
            this.boxSourcePlotList.TabIndex = 3;
            this.boxSourcePlotList.TabStop = false;
            this.boxSourcePlotList.Text = "Projekt venkovního měření:";
            // 
            // viewSourcePlotList
            // 
            this.viewSourcePlotList.AllowUserToAddRows = false;
            this.viewSourcePlotList.AllowUserToDeleteRows = false;
            this.viewSourcePlotList.AllowUserToResizeRows = false;
            this.viewSourcePlotList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.viewSourcePlotList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.viewSourcePlotList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewSourcePlotList.Location = new System.Drawing.Point(3, 16);
            this.viewSourcePlotList.MultiSelect = false;
            this.viewSourcePlotList.Name = "viewSourcePlotList";
            this.viewSourcePlotList.RowHeadersVisible = false;
            this.viewSourcePlotList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.viewSourcePlotList.Size = new System.Drawing.Size(480, 666);
            this.viewSourcePlotList.TabIndex = 0;
            // 
            // statusSourcePlotList
            // 
            this.statusSourcePlotList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusSourceFile});
            this.statusSourcePlotList.Location = new System.Drawing.Point(0, 710);
            this.statusSourcePlotList.Name = "statusSourcePlotList";
            this.statusSourcePlotList.Size = new System.Drawing.Size(486, 22);
            this.statusSourcePlotList.TabIndex = 2;
            this.statusSourcePlotList.Text = "statusStrip1";
            // 
            // statusSourceFile
            // 
            this.statusSourceFile.Name = "statusSourceFile";
            this.statusSourceFile.Size = new System.Drawing.Size(0, 17);
            // 
            // toolSourcePlotList
            // 
            this.toolSourcePlotList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpenSourcePlotList,
            this.btnOpenManagement,
            this.btnCheckAll,
            this.btnImportData});
            this.toolSourcePlotList.Location = new System.Drawing.Point(0, 0);
            this.toolSourcePlotList.Name = "toolSourcePlotList";
            this.toolSourcePlotList.Size = new System.Drawing.Size(486, 25);
            this.toolSourcePlotList.TabIndex = 0;
            this.toolSourcePlotList.Text = "toolStrip1";
            // 
            // btnOpenSourcePlotList
            // 
            this.btnOpenSourcePlotList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpenSourcePlotList.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenSourcePlotList.Image")));
            this.btnOpenSourcePlotList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenSourcePlotList.Name = "btnOpenSourcePlotList";
            this.btnOpenSourcePlotList.Size = new System.Drawing.Size(23, 22);
            this.btnOpenSourcePlotList.Text = "Otevřít zdroj dat...";
            this.btnOpenSourcePlotList.Click += new System.EventHandler(this.btnOpenSourcePlotList_Click);
            // 
            // btnOpenManagement
            // 
            this.btnOpenManagement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpenManagement.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenManagement.Image")));
            this.btnOpenManagement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenManagement.Name = "btnOpenManagement";
            this.btnOpenManagement.Size = new System.Drawing.Size(23, 22);
            this.btnOpenManagement.Text = "Otevřít management projektů...";
            this.btnOpenManagement.Click += new System.EventHandler(this.btnOpenManagement_Click);
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAll.Image")));
            this.btnCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(23, 22);
            this.btnCheckAll.Text = "Vybrat všechny plochy";
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // btnImportData
            // 
            this.btnImportData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnImportData.Image = ((System.Drawing.Image)(resources.GetObject("btnImportData.Image")));
            this.btnImportData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImportData.Name = "btnImportData";
            this.btnImportData.Size = new System.Drawing.Size(23, 22);
            this.btnImportData.Text = "Importovat vybrané plochy do cílové databáze";
            this.btnImportData.Click += new System.EventHandler(this.btnImportData_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 762);
            this.Controls.Add(this.LayoutMain);
            this.Controls.Add(this.MenuMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.MenuMain;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Migrace dat pozemního šetření NIL2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.MenuMain.ResumeLayout(false);
            this.MenuMain.PerformLayout();
            this.LayoutMain.ResumeLayout(false);
            this.pnlTargetPlotList.ResumeLayout(false);
            this.pnlTargetPlotList.PerformLayout();
            this.boxTargetPlotList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewTargetPlotList)).EndInit();
            this.statusTargetPlotList.ResumeLayout(false);
            this.statusTargetPlotList.PerformLayout();
            this.toolTargetPlotList.ResumeLayout(false);
            this.toolTargetPlotList.PerformLayout();
            this.pnlSourcePlotList.ResumeLayout(false);
            this.pnlSourcePlotList.PerformLayout();
            this.boxSourcePlotList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewSourcePlotList)).EndInit();
            this.statusSourcePlotList.ResumeLayout(false);
            this.statusSourcePlotList.PerformLayout();
            this.toolSourcePlotList.ResumeLayout(false);
            this.toolSourcePlotList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Starts the splash form on its own thread, then sleeps this thread for 2000 ms before
        /// building any of its own controls. During that time the main form does nothing while the
        /// splash is shown.
        /// </summary>
        public FormMain() {
            System.Threading.Thread t = new System.Threading.Thread(SplashScreen);
            t.Start();
            Thread.Sleep(2000);
            // Must run before Initialize, because Initialize hands viewSourcePlotList and
            // viewTargetPlotList to DataMigration and writes statusSourceFile and
            // statusTargetDatabase. All of these stay null until InitializeComponent creates them.
            this.InitializeComponent();
            // Waits for the splash form, which closes itself after its own 2000 ms, so its message
            // loop ends and the form is disposed on its own thread.
            t.Join();
            /* Inicializuj komponenty aplikace */
            this.Initialize();
        }

        /// <summary>
        /// Inicializace komponent.
        /// </summary>
        private void Initialize() {
            /* Inicializuj parametry aplikace */
            ApplicationSettings.Initialize();
            /* Inicializuj migraci dat */
            this._migration = new DataMigration(this.viewSourcePlotList, this.viewTargetPlotList);
            /* Zobraz parametry otevřeného zdroje dat */
            this.statusSourceFile.Text = this._migration.AcSource.Access.ConnectionInfo();
            /* Zobraz parametry připojení k databázi */
            this.statusTargetDatabase.Text = this._migration.PgTarget.Postgres.ConnectionInfo();
        }
        #endregion

        #region Handler Events

        /// <summary>
        /// Zavření aplikace.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e) {
            /* Ulož parametry aplikace */
            ApplicationSettings.Save();
        }

        /// <summary>
        /// Otevři zdrojový soubor dat k importu.
        /// Data pro import jsou uložena jako databáze Access 2000.
        /// </summary>
        private void itemOpenSourcePlotList_Click(object sender, EventArgs e) {
            /* Otevři soubor s daty k importu */ 
            this.OpenSourceAccessFile();
        }

        /// <summary>
        /// Otevři management projektů s daty k importu.
        /// Data pro import jsou uložena jako databáze PostgreSQL.
        /// </summary>
        private void itemOpenManagement_Click(object sender, EventArgs e) {
            /* Otevři management s daty k importu */
            this.OpenSourceManagement();
        }

        /// <summary>
        /// Otevři soubor cíle dat pro import.
        /// Data jsou uložena jako databáze PostgreSQL.
        /// </summary>
        private void itemOpenTargetPlotList_Click(object sender, EventArgs e) {
            // Same path as the toolbar's btnOpenTargetPlotList_Click and the F3 shortcut; both end
            // in OpenTargetDatabase.
            this.OpenTargetDatabase();
        }

        /// <summary>
        /// Ukonči aplikaci.
        /// </summary>
        private void itemClose_Click(object sender, EventArgs e) {
            // Close raises FormClosed, so on this path too FormMain_FormClosed saves the
            // application settings, just as it does for any other way of closing the window.
            this.Close();
        }

        /// <summary>
        /// Spusť import dat do cílové databáze.
        /// </summary>
        private void itemImportData_Click(object sender, EventArgs e) {
            /* Importuj data */
            this.ImportData();
        }

        /// <summary>
        /// Importuj fotografie inventarizačních ploch.
        /// </summary>
        private void itemImportPhoto_Click(object sender, EventArgs e) {
            /* Importuj soubory s fotografiemi */
            this.ImportPhoto();
        }

        /// <summary>
        /// Aktualizuj seznam inventarizačních ploch v cílové databázi.
        /// </summary>
        private void itemRefreshTargetPlotList_Click(object sender, EventArgs e) {
            // Shared with the toolbar refresh button and the Ctrl+R shortcut; the connection check
            // happens inside RefreshTargetPlotList.
            this.RefreshTargetPlotList();
        }

        /// <summary>
        /// Prohlížení dat inventarizační plochy v cílové databázi
        /// </summary>
        private void itemShowData_Click(object sender, EventArgs e) {
            // Shared with btnShowData and the F8 shortcut; ShowPlotData checks both the connection
            // and the row selection.
            this.ShowPlotData();
        }

        /// <summary>
        /// Smazání inventarizační plochy v cílové databázi
        /// </summary>
        private void itemDeleteTargetPlot_Click(object sender, EventArgs e) {
            // This item's shortcut is the Delete key, so pressing Delete also leads here.
            // DeleteTargetPlot then acts only when a target database is connected.
            this.DeleteTargetPlot();
        }
        
        /// <summary>
        /// Mapuj sloupce zdrojové a cílové databáze.
        /// Pro každý sloupec v cílové databázi zvol zdroj hodnot pro import.
        /// </summary>
        private void itemColumnMapping_Click(object sender, EventArgs e) {
            /* Nastavení převodu mezi dvěma políčky */
            this.SetColumnMapping();
        }

        /// <summary>
        /// Zobraz nápovědu k aplikaci.
        /// </summary>
        private void itemShowHelp_Click(object sender, EventArgs e) {
            // Shared with the F1 shortcut. This form is passed as the parent of the help viewer.
            this.ShowHelp();
        }

        /// <summary>
        /// Zobraz informace o aplikaci.
        /// </summary>
        private void itemAbout_Click(object sender, EventArgs e) {
            /* Zobraz zprávu o vlastnostech aplikace */
            this.ShowAboutForm();
        }

        /// <summary>
        /// Otevři zdrojový soubor dat k importu.
        /// Data pro import jsou uložena jako databáze Access 2000.
        /// </summary>
        private void btnOpenSourcePlotList_Click(object sender, EventArgs e) {
            /* Otevři soubor s daty k importu */
            this.OpenSourceAccessFile();
        }

        /// <summary>
        /// Otevři management projektů s daty k importu.
        /// Data pro import jsou uložena jako databáze PostgreSQL.
        /// </summary>
        private void btnOpenManagement_Click(object sender, EventArgs e) {
            /* Otevři management s daty k importu */
            this.OpenSourceManagement();
        }

        /// <summary>
        /// Vyber všechny inventarizační plochy importu
        /// </summary>
        private void btnCheckAll_Click(object sender, EventArgs e) {
            // Goes straight to AcSource with no Initialized check and without looking at
            // SourceType. The PostgreSQL source reader is not involved in this action.
            this._migration.AcSource.CheckAll();
        }

        /// <summary>
        /// Zahaj import dat.
        /// </summary>
        private void btnImportData_Click(object sender, EventArgs e) {
            /* Importuj data */
            this.ImportData();
        }

        /// <summary>
        /// Otevři soubor cíle dat pro import.
        /// Data jsou uložena jako databáze PostgreSQL.
        /// </summary>
        private void btnOpenTargetPlotList_Click(object sender, EventArgs e) {
            // Toolbar twin of itemOpenTargetPlotList_Click.
            this.OpenTargetDatabase();
        }

        /// <summary>
        /// Aktualizuj seznam inventarizačních ploch v cílové databázi.
        /// </summary>
        private void btnRefreshTargetPlotList_Click(object sender, EventArgs e) {
            // Toolbar twin of itemRefreshTargetPlotList_Click.
            this.RefreshTargetPlotList();
        }

        /// <summary>
        /// Prohlížení dat inventarizační plochy v cílové databázi
        /// </summary>
        private void btnShowData_Click(object sender, EventArgs e) {
            // Toolbar twin of itemShowData_Click.
            this.ShowPlotData();
        }

        /// <summary>
        /// Smazání inventarizační plochy v cílové databázi
        /// </summary>
        private void btnDeleteTargetPlot_Click(object sender, EventArgs e) {
            // Toolbar twin of itemDeleteTargetPlot_Click; both end in DeleteTargetPlot, which
            // checks the target connection.
            this.DeleteTargetPlot();
        }

        /// <summary>
        /// Spuštění úvodní obrazovky aplikace
        /// </summary>
        private void SplashScreen() {//We run this in a new thread
            // Application.Run starts a message loop on this background thread for the splash form
            // and returns only when that form closes. That is what lets t.Join in the constructor
            // wait for the splash to finish.
            Application.Run(new FormSplashScreen());
        }

        /// <summary>
        /// Otevři zdrojový soubor dat k importu.
        /// Data pro import jsou uložena jako databáze MS Access 2000.
        /// </summary>
        private void OpenSourceAccessFile() {
            /* Nastav kontrolu vstupního souboru */
            this._migration.AcSource.Access.SetConnection();
            // Only when Initialized is true after SetConnection are the plot list, the grid,
            // SourceType and the status label replaced. Otherwise all of them keep their previous
            // values.
            if (this._migration.AcSource.Access.Initialized) {
                // The plot list is read from the source database first, and FillView then shows it
                // in the grid.
                this._migration.AcSource.ReadPlotListFromDb();
                this._migration.AcSource.FillView();
                // SourceType records which source was opened last. Both sources share
                // statusSourceFile, so this flag and the label switch together.
                this._migration.SourceType = ESourceType.AC;
                /* Zobraz cestu souboru */
                this.statusSourceFile.Text = this._migration.AcSource.Access.ConnectionInfo();
            }
        }

        /// <summary>
        /// Otevři management s daty k importu.
        /// Data pro import jsou uložena jako databáze PostgreSQL.
        /// </summary>
        private void OpenSourceManagement() {
            /* Nastav kontrolu vstupního souboru */
            this._migration.PgSource.Postgres.SetConnection("Připojení k databázi PostgreSQL (zdroj dat)");
            // Same sequence as OpenSourceAccessFile, but for the PostgreSQL source. Nothing
            // changes unless the connection is initialized after SetConnection.
            if (this._migration.PgSource.Postgres.Initialized) {
                this._migration.PgSource.ReadPlotListFromDb();
                this._migration.PgSource.FillView();
                // Overwrites an earlier ESourceType.AC. For example, opening the Access file and
                // then the PostgreSQL source leaves SourceType at PG.
                this._migration.SourceType = ESourceType.PG;
                /* Zobraz cestu souboru */
                this.statusSourceFile.Text = this._migration.PgSource.Postgres.ConnectionInfo();
            }
        }

        /// <summary>
        /// Otevři připojení k cílové databázi.
        /// Data jsou uložena jako databáze PostgreSQL.
        /// </summary>
        private void OpenTargetDatabase() {
            /* Nastav kontrolu cílové databáze */
            this._migration.PgTarget.Postgres.SetConnection("Připojení k databázi PostgreSQL (cíl dat)");
            // Target counterpart of the source-opening methods, without any SourceType change. On
            // success the target plot list is reread, the right grid refilled and
            // statusTargetDatabase updated.
            if (this._migration.PgTarget.Postgres.Initialized) {
                this._migration.PgTarget.ReadPlotListFromDb();
                this._migration.PgTarget.FillView();
                /* Zobraz parametry připojení k databázi */
                this.statusTargetDatabase.Text = this._migration.PgTarget.Postgres.ConnectionInfo();
            }
        }

        /// <summary>
        /// Importuj data ze zdroje dat do databáze PostgreSQL.
        /// </summary>
        private void ImportData() {
            // Either source being initialized is enough, but the target must also be initialized.
            // For example, with an Access file open and no target connected, the inner message
            // pointing to F3 is shown. With nothing opened at all, the outer message is shown and
            // the target is never checked.
            if (this._migration.AcSource.Initialized || this._migration.PgSource.Initialized) {
                if (this._migration.PgTarget.Initialized) {
                    /* Spusť import se stanovenými parametry */
                    this._migration.Execute();
                }
                else {
                    /* Zobraz chybovou zprávu - nebyl stanoven cíl importu */
                    MessageBox.Show("Pro spuštění importu inventarizačních ploch do cílové databáze" + Environment.NewLine +
                        "musí být aplikace k cílové databázi připojena." + Environment.NewLine +
                        "Stiskněte prosím tlačítko F3 a nastavte parametry připojení k cílové databázi.",
                        "Aplikace není připojena k cílové databázi.",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else {
                /* Zobraz chybovou zprávu - nebyl stanoven zdroj pro import */
                MessageBox.Show("Před spuštěním importu prosím nejdříve otevřete zdrojový soubor" + Environment.NewLine +
                    "s daty měřených inventarizačních ploch a vyberte plochy k importu.",
                    "Není otevřen žádný projekt venkovního měření.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Importuj fotografie.
        /// </summary>
        private void ImportPhoto() {
            // Only the target connection is required. The photo dialog receives the whole
            // migration object and is disposed once its modal ShowDialog call returns.
            if (this._migration.PgTarget.Initialized) {
                FormPlotPhoto newForm = new FormPlotPhoto(_migration);
                newForm.ShowDialog();
                newForm.Dispose();
            }
            else {
                /* Zobraz chybovou zprávu - nebyl stanoven cíl importu */
                MessageBox.Show("Pro práci s fotografiemi inventarizačních ploch" + Environment.NewLine + 
                    "musí být aplikace připojena k cílové databázi." + Environment.NewLine +
                    "Stiskněte prosím tlačítko F3 a nastavte parametry připojení k cílové databázi.",
                    "Aplikace není připojena k cílové databázi.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Smazání vybrané plochy v cílové databázi.
        /// </summary>
        private void DeleteTargetPlot() {
            // With a connected target, choosing the row to delete is left to DeleteSelectedPlot.
            // The else branch is reached only when no target is connected, whatever row is
            // selected.
            if (this._migration.PgTarget.Initialized) {
                /* Smaž vybranou plochu z cílové databáze */
                this._migration.PgTarget.DeleteSelectedPlot();
            }
            else {
                /* Zobraz chybovou zprávu - nebyl stanoven cíl importu */
                MessageBox.Show("Není vybrána žádná plocha ke smazání.",
                    "Aplikace není připojena k cílové databázi.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Aktualizace seznamu inventarizačních ploch cílové databáze.
        /// </summary>
        private void RefreshTargetPlotList() {
            // Refresh runs only with a connected target; otherwise the message tells the user to
            // connect with F3.
            if (this._migration.PgTarget.Initialized) {
                /* Aktualizuj seznam ploch cílové databáze */
                this._migration.PgTarget.Refresh();
            }
            else {
                /* Zobraz chybovou zprávu - nebyl stanoven cíl importu */
                MessageBox.Show("Není možné načíst seznam inventarizačních ploch z cílové databáze." + Environment.NewLine +
                    "Aplikace není připojena k cílové databázi." + Environment.NewLine +
                    "Stiskněte prosím tlačítko F3 a nastavte parametry připojení k cílové databázi.",
                    "Aplikace není připojena k cílové databázi.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Zobrazení dat inventarizační plochy v cílové databázi.
        /// </summary>
        private void ShowPlotData() {
            /* Prohlížení dat inventarizační plochy v cílové databázi */
            if (this._migration.PgTarget.Initialized) {
                /* Zobraz selektovanou plochu z cílové databáze */
                string targetPlotId = this._migration.PgTarget.SelectedPlotId();
                // The list of plot ids is read together with the selected id and handed to the
                // viewer, along with the target's Postgres connection.
                ArrayList pids = this._migration.PgTarget.Pids();
                // An empty string from SelectedPlotId counts as no selection and produces a
                // message instead of opening the viewer.
                if (targetPlotId != string.Empty) {
                    FormDataView newForm = new FormDataView(this._migration.PgTarget.Postgres, targetPlotId, pids);
                    newForm.ShowDialog();
                    newForm.Dispose();
                }
                else {
                    // The message is shown with an empty caption, because here the target is
                    // connected and only the row selection is missing.
                    MessageBox.Show("Není vybrána žádná plocha pro zobrazení dat.", string.Empty,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else {
                /* Zobraz chybovou zprávu - nebyl stanoven cíl importu */
                MessageBox.Show("Není vybrána žádná plocha pro zobrazení dat.",
                    "Aplikace není připojena k cílové databázi.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Nastavení mapování sloupců
        /// </summary>
        private void SetColumnMapping() {
            /* Nastavení převodu mezi dvěma políčky */
            if (this._migration.AcSource.Initialized) {
                // The gate checks only AcSource.Initialized, so a PostgreSQL source alone does not
                // open the mapping form. In that case the message asks for the Access project via
                // Ctrl+O.
                FormETL newForm = new FormETL(this._migration);
                newForm.ShowDialog();
            }
            else {
                MessageBox.Show("Pro nastavení zdroje dat a mapování sloupců mezi zdrojem a cílem dat " + Environment.NewLine +
                    "je nutné, aby byl připojen jako zdroj dat soubor projektu venkovního měření ve formátu databáze Access." + Environment.NewLine +
                    "Stiskněte tlačítko Ctrl+O a zvolte nejdříve zdroj dat.",
                    string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Zobrazení nápovědy.
        /// </summary>
        private void ShowHelp() {
            // The whole configured help path is passed to the help viewer, so the file is found
            // whatever the current directory is.
            /* Zobraz soubor s nápovědou */
            Help.ShowHelp(this, ApplicationSettings.HelpFilePath);
        }

        /// <summary>
        /// Zobrazení dialogu s informacemi o aplikaci.
        /// </summary>
        private void ShowAboutForm() {
            /* Zobraz formulář s informacemi o aplikaci */
            FormAboutBox newForm = new FormAboutBox();
            // Modal: the call returns only when the about box closes.
            newForm.ShowDialog();
        }

        /// <summary>
        /// Receives keys before the focused control does, because KeyPreview is set in
        /// InitializeComponent.
        /// </summary>
        private void FormMain_KeyDown(object sender, KeyEventArgs e) {
            /* Ulož okno jako soubor *.png */
            if (e.KeyCode == Keys.F12) {
                // F12 hands the whole form to ApplicationSettings.FormToPng. Handled is never set,
                // so every key, F12 included, still continues to the focused control.
                ApplicationSettings.FormToPng(this);
            }
        }
        #endregion
    }
}
