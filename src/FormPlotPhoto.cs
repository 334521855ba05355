/*
 * A dialog for photos of soil probes: a grid lists the database records, the upper picture shows
 * the selected record's photo from the database, and the lower picture shows an image loaded from
 * a file. Initialize creates a PgPhotoList bound to the grid, gives it the target's Postgres
 * object and fills the grid. Each handler then passes the work to that list and updates the
 * pictures and file-name labels. F12 saves the form as a PNG.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Npgsql;
using NpgsqlTypes;

namespace dp
{
	public class FormPlotPhoto : Form
	{
		DataMigration _migration;

		private System.ComponentModel.IContainer components;
		private TableLayoutPanel layoutMain;
		private Panel pnlButtons;
		private Button btnClose;
		private TabControl TabControlMain;
		private TabPage pageSondPhoto;
		private TableLayoutPanel layoutSond;
		private GroupBox boxPlotList;
		private TableLayoutPanel layoutPhoto;
		private GroupBox boxDatabasePhoto;
		private ToolStrip toolsDatabasePhoto;
		private ToolStripButton btnSaveToFile;
		private ToolStripButton btnDeleteInDb;
		private GroupBox boxFilePhoto;
		private ToolStrip toolsFilePhoto;
		private ToolStripButton btnLoadFromFile;
		private ToolStripButton btnImportToDb;
		private DataGridView viewSoilSond;
		private PictureBox pictureDatabasePhoto;
		private StatusStrip statusDatabasePhoto;
		private ToolStripStatusLabel txtDatabasePhotoName;
		private PictureBox pictureFilePhoto;
		private StatusStrip statusFilePhoto;
		private ToolStripStatusLabel txtFilePhotoName;

		public FormPlotPhoto(DataMigration migration)
		{
			InitializeComponent();
			// Must follow InitializeComponent, because viewSoilSond is null until the designer
			// code creates it.
			Initialize(migration);
		}

		void Initialize(DataMigration migration)
		{
			_migration = migration;

			// The list is stored on the shared migration object and replaces any list stored there
			// before.
			_migration.PgPhotoList = new PgPhotoList(viewSoilSond);
			_migration.PgPhotoList.Postgres = _migration.PgTarget.Postgres;
			_migration.PgPhotoList.Refresh();
		}

		/// <summary>
		/// This receives keys from any focused child control because KeyPreview is set to true.
		/// </summary>
		void FormPlotPhoto_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F12)
			{
				ApplicationSettings.FormToPng(this);
			}
		}

		void viewSoilSond_Click(object sender, EventArgs e)
		{
			_migration.PgPhotoList.LoadFromDb(pictureDatabasePhoto);
			txtDatabasePhotoName.Text = _migration.PgPhotoList.GetIdPhoto();
        }

		void btnSaveToFile_Click(object sender, EventArgs e)
		{
			_migration.PgPhotoList.SaveToFile();
		}

		void btnLoadFromFile_Click(object sender, EventArgs e)
		{
			_migration.PgPhotoList.LoadFromFile(pictureFilePhoto);
			txtFilePhotoName.Text = Path.GetFileName(_migration.PgPhotoList.FilePath);
		}

		void btnDeleteInDb_Click(object sender, EventArgs e)
		{
			_migration.PgPhotoList.DeleteInDb();
			// Reloading redraws the database picture for the row selected after the delete.
			_migration.PgPhotoList.LoadFromDb(pictureDatabasePhoto);
		}

		void btnImportToDb_Click(object sender, EventArgs e)
		{
			_migration.PgPhotoList.ImportToDb();
			_migration.PgPhotoList.LoadFromDb(pictureDatabasePhoto);
			// The file preview is cleared after import, but its file name is still shown below.
			pictureFilePhoto.Image = null;
			txtFilePhotoName.Text = Path.GetFileName(_migration.PgPhotoList.FilePath);
		}

		void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlotPhoto));
			this.layoutMain = new System.Windows.Forms.TableLayoutPanel();
			this.TabControlMain = new System.Windows.Forms.TabControl();
			this.pageSondPhoto = new System.Windows.Forms.TabPage();
			this.layoutSond = new System.Windows.Forms.TableLayoutPanel();
			this.boxPlotList = new System.Windows.Forms.GroupBox();
			this.viewSoilSond = new System.Windows.Forms.DataGridView();
			this.layoutPhoto = new System.Windows.Forms.TableLayoutPanel();
			this.boxDatabasePhoto = new System.Windows.Forms.GroupBox();
			this.pictureDatabasePhoto = new System.Windows.Forms.PictureBox();
			this.statusDatabasePhoto = new System.Windows.Forms.StatusStrip();
			this.txtDatabasePhotoName = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolsDatabasePhoto = new System.Windows.Forms.ToolStrip();
			this.btnSaveToFile = new System.Windows.Forms.ToolStripButton();
			this.btnDeleteInDb = new System.Windows.Forms.ToolStripButton();
			this.boxFilePhoto = new System.Windows.Forms.GroupBox();
			this.pictureFilePhoto = new System.Windows.Forms.PictureBox();
			this.statusFilePhoto = new System.Windows.Forms.StatusStrip();
			this.txtFilePhotoName = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolsFilePhoto = new System.Windows.Forms.ToolStrip();
			this.btnLoadFromFile = new System.Windows.Forms.ToolStripButton();
			this.btnImportToDb = new System.Windows.Forms.ToolStripButton();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.layoutMain.SuspendLayout();
			this.TabControlMain.SuspendLayout();
			this.pageSondPhoto.SuspendLayout();
			this.layoutSond.SuspendLayout();
			this.boxPlotList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.viewSoilSond)).BeginInit();
			this.layoutPhoto.SuspendLayout();
			this.boxDatabasePhoto.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureDatabasePhoto)).BeginInit();
			this.statusDatabasePhoto.SuspendLayout();
			this.toolsDatabasePhoto.SuspendLayout();
			this.boxFilePhoto.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureFilePhoto)).BeginInit();
			this.statusFilePhoto.SuspendLayout();
			this.toolsFilePhoto.SuspendLayout();
            this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			this.layoutMain.ColumnCount = 1;
			this.layoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutMain.Controls.Add(this.TabControlMain, 0, 0);
			this.layoutMain.Controls.Add(this.pnlButtons, 0, 1);
			this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutMain.Location = new System.Drawing.Point(0, 0);
			this.layoutMain.Name = "layoutMain";
			this.layoutMain.RowCount = 2;
			this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.layoutMain.Size = new System.Drawing.Size(784, 762);
			this.layoutMain.TabIndex = 0;
			this.TabControlMain.Controls.Add(this.pageSondPhoto);
			this.TabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabControlMain.Location = new System.Drawing.Point(3, 3);
			this.TabControlMain.Name = "TabControlMain";
			this.TabControlMain.SelectedIndex = 0;
			this.TabControlMain.Size = new System.Drawing.Size(778, 721);
			this.TabControlMain.TabIndex = 2;
			this.pageSondPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pageSondPhoto.Controls.Add(this.layoutSond);
			this.pageSondPhoto.Location = new System.Drawing.Point(4, 22);
			this.pageSondPhoto.Name = "pageSondPhoto";
			this.pageSondPhoto.Padding = new System.Windows.Forms.Padding(3);
			this.pageSondPhoto.Size = new System.Drawing.Size(770, 695);
			this.pageSondPhoto.TabIndex = 0;
			this.pageSondPhoto.Text = "Půdní sonda";
			this.pageSondPhoto.UseVisualStyleBackColor = true;
			this.layoutSond.ColumnCount = 2;
			this.layoutSond.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
			this.layoutSond.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutSond.Controls.Add(this.boxPlotList, 0, 0);
			this.layoutSond.Controls.Add(this.layoutPhoto, 1, 0);
			this.layoutSond.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutSond.Location = new System.Drawing.Point(3, 3);
			this.layoutSond.Name = "layoutSond";
			this.layoutSond.RowCount = 1;
			this.layoutSond.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutSond.Size = new System.Drawing.Size(762, 687);
			this.layoutSond.TabIndex = 0;
			this.boxPlotList.Controls.Add(this.viewSoilSond);
			this.boxPlotList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.boxPlotList.Location = new System.Drawing.Point(3, 3);
			this.boxPlotList.Name = "boxPlotList";
			this.boxPlotList.Size = new System.Drawing.Size(294, 681);
			this.boxPlotList.TabIndex = 3;
			this.boxPlotList.TabStop = false;
			this.boxPlotList.Text = "Seznam fotografií půdních sond inventarizačních ploch:";
			this.viewSoilSond.AllowUserToAddRows = false;
			this.viewSoilSond.AllowUserToDeleteRows = false;
			this.viewSoilSond.AllowUserToResizeRows = false;
			this.viewSoilSond.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.viewSoilSond.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.viewSoilSond.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewSoilSond.Location = new System.Drawing.Point(3, 16);
			this.viewSoilSond.MultiSelect = false;
			this.viewSoilSond.Name = "viewSoilSond";
			this.viewSoilSond.RowHeadersVisible = false;
			this.viewSoilSond.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.viewSoilSond.Size = new System.Drawing.Size(288, 662);
			this.viewSoilSond.TabIndex = 1;
			this.viewSoilSond.Click += new System.EventHandler(this.viewSoilSond_Click);
			this.layoutPhoto.ColumnCount = 1;
			this.layoutPhoto.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPhoto.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPhoto.Controls.Add(this.boxDatabasePhoto, 0, 0);
			this.layoutPhoto.Controls.Add(this.boxFilePhoto, 0, 1);
			this.layoutPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPhoto.Location = new System.Drawing.Point(303, 3);
			this.layoutPhoto.Name = "layoutPhoto";
			this.layoutPhoto.RowCount = 2;
			this.layoutPhoto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPhoto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPhoto.Size = new System.Drawing.Size(456, 681);
			this.layoutPhoto.TabIndex = 4;
			this.boxDatabasePhoto.Controls.Add(this.pictureDatabasePhoto);
			this.boxDatabasePhoto.Controls.Add(this.statusDatabasePhoto);
			this.boxDatabasePhoto.Controls.Add(this.toolsDatabasePhoto);
			this.boxDatabasePhoto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.boxDatabasePhoto.Location = new System.Drawing.Point(3, 3);
			this.boxDatabasePhoto.Name = "boxDatabasePhoto";
			this.boxDatabasePhoto.Size = new System.Drawing.Size(450, 334);
			this.boxDatabasePhoto.TabIndex = 2;
			this.boxDatabasePhoto.TabStop = false;
			this.boxDatabasePhoto.Text = "Fotografie půdní sonda (databáze):";
			this.pictureDatabasePhoto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureDatabasePhoto.ErrorImage = null;
			this.pictureDatabasePhoto.InitialImage = null;
			this.pictureDatabasePhoto.Location = new System.Drawing.Point(3, 41);
			this.pictureDatabasePhoto.Name = "pictureDatabasePhoto";
			this.pictureDatabasePhoto.Size = new System.Drawing.Size(444, 268);
			this.pictureDatabasePhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureDatabasePhoto.TabIndex = 6;
			this.pictureDatabasePhoto.TabStop = false;
			this.statusDatabasePhoto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.txtDatabasePhotoName});
			this.statusDatabasePhoto.Location = new System.Drawing.Point(3, 309);
			this.statusDatabasePhoto.Name = "statusDatabasePhoto";
			this.statusDatabasePhoto.Size = new System.Drawing.Size(444, 22);
			this.statusDatabasePhoto.TabIndex = 3;
			this.statusDatabasePhoto.Text = "statusStrip1";
			this.txtDatabasePhotoName.Name = "txtDatabasePhotoName";
			this.txtDatabasePhotoName.Size = new System.Drawing.Size(10, 17);
			this.txtDatabasePhotoName.Text = " ";
			this.toolsDatabasePhoto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.btnSaveToFile, this.btnDeleteInDb});
			this.toolsDatabasePhoto.Location = new System.Drawing.Point(3, 16);
			this.toolsDatabasePhoto.Name = "toolsDatabasePhoto";
			this.toolsDatabasePhoto.Size = new System.Drawing.Size(444, 25);
			this.toolsDatabasePhoto.TabIndex = 2;
			this.toolsDatabasePhoto.Text = "toolStrip1";
			this.btnSaveToFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnSaveToFile.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveToFile.Image")));
			this.btnSaveToFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSaveToFile.Name = "btnSaveToFile";
			this.btnSaveToFile.Size = new System.Drawing.Size(23, 22);
			this.btnSaveToFile.Text = "Uložit fotografii do souboru";
			this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
			this.btnDeleteInDb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDeleteInDb.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteInDb.Image")));
			this.btnDeleteInDb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDeleteInDb.Name = "btnDeleteInDb";
			this.btnDeleteInDb.Size = new System.Drawing.Size(23, 22);
			this.btnDeleteInDb.Text = "Odstranit fotografii z databáze";
			this.btnDeleteInDb.Click += new System.EventHandler(this.btnDeleteInDb_Click);
			this.boxFilePhoto.Controls.Add(this.pictureFilePhoto);
			this.boxFilePhoto.Controls.Add(this.statusFilePhoto);
			this.boxFilePhoto.Controls.Add(this.toolsFilePhoto);
			this.boxFilePhoto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.boxFilePhoto.Location = new System.Drawing.Point(3, 343);
			this.boxFilePhoto.Name = "boxFilePhoto";
			this.boxFilePhoto.Size = new System.Drawing.Size(450, 335);
			this.boxFilePhoto.TabIndex = 3;
			this.boxFilePhoto.TabStop = false;
			this.boxFilePhoto.Text = "Fotografie půdní sonda (soubor):";
			this.pictureFilePhoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pictureFilePhoto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureFilePhoto.ErrorImage = null;
			this.pictureFilePhoto.InitialImage = null;
			this.pictureFilePhoto.Location = new System.Drawing.Point(3, 41);
			this.pictureFilePhoto.Name = "pictureFilePhoto";
			this.pictureFilePhoto.Size = new System.Drawing.Size(444, 269);
			this.pictureFilePhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureFilePhoto.TabIndex = 6;
			this.pictureFilePhoto.TabStop = false;
			this.statusFilePhoto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.txtFilePhotoName});
			this.statusFilePhoto.Location = new System.Drawing.Point(3, 310);
			this.statusFilePhoto.Name = "statusFilePhoto";
			this.statusFilePhoto.Size = new System.Drawing.Size(444, 22);
			this.statusFilePhoto.TabIndex = 3;
			this.statusFilePhoto.Text = "statusStrip2";
			this.txtFilePhotoName.Name = "txtFilePhotoName";
			this.txtFilePhotoName.Size = new System.Drawing.Size(10, 17);
			this.txtFilePhotoName.Text = " ";
			this.toolsFilePhoto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.btnLoadFromFile, this.btnImportToDb});
			this.toolsFilePhoto.Location = new System.Drawing.Point(3, 16);
			this.toolsFilePhoto.Name = "toolsFilePhoto";
			this.toolsFilePhoto.Size = new System.Drawing.Size(444, 25);
			this.toolsFilePhoto.TabIndex = 2;
			this.toolsFilePhoto.Text = "toolStrip2";
			this.btnLoadFromFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnLoadFromFile.Image = ((System.Drawing.Image)(resources.GetObject("btnLoadFromFile.Image")));
			this.btnLoadFromFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLoadFromFile.Name = "btnLoadFromFile";
			this.btnLoadFromFile.Size = new System.Drawing.Size(23, 22);
			this.btnLoadFromFile.Text = "Otevřít obrázek půdní sondy ze souboru...";
			this.btnLoadFromFile.Click += new System.EventHandler(this.btnLoadFromFile_Click);
			this.btnImportToDb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnImportToDb.Image = ((System.Drawing.Image)(resources.GetObject("btnImportToDb.Image")));
			this.btnImportToDb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnImportToDb.Name = "btnImportToDb";
			this.btnImportToDb.Size = new System.Drawing.Size(23, 22);
			this.btnImportToDb.Text = "Nahrát obrázek půdní sondy do databáze";
			this.btnImportToDb.Click += new System.EventHandler(this.btnImportToDb_Click);
			this.pnlButtons.Controls.Add(this.btnClose);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlButtons.Location = new System.Drawing.Point(3, 730);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(778, 29);
			this.pnlButtons.TabIndex = 1;
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(700, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Zavřít";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AcceptButton = this.btnClose;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(784, 762);
			this.Controls.Add(this.layoutMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "FormPlotPhoto";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fotografie inventarizačních ploch";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPlotPhoto_KeyDown);
			this.layoutMain.ResumeLayout(false);
			this.TabControlMain.ResumeLayout(false);
			this.pageSondPhoto.ResumeLayout(false);
			this.layoutSond.ResumeLayout(false);
			this.boxPlotList.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.viewSoilSond)).EndInit();
			this.layoutPhoto.ResumeLayout(false);
			this.boxDatabasePhoto.ResumeLayout(false);
			this.boxDatabasePhoto.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureDatabasePhoto)).EndInit();
			this.statusDatabasePhoto.ResumeLayout(false);
			this.statusDatabasePhoto.PerformLayout();
			this.toolsDatabasePhoto.ResumeLayout(false);
			this.toolsDatabasePhoto.PerformLayout();
			this.boxFilePhoto.ResumeLayout(false);
			this.boxFilePhoto.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureFilePhoto)).EndInit();
			this.statusFilePhoto.ResumeLayout(false);
			this.statusFilePhoto.PerformLayout();
			this.toolsFilePhoto.ResumeLayout(false);
			this.toolsFilePhoto.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
