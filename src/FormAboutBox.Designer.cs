namespace dp
{
    partial class FormAboutBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAboutBox));
            this.layoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblDescription2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblDescription1 = new System.Windows.Forms.Label();
            this.lblApplicationAuthor = new System.Windows.Forms.Label();
            this.lblApplicationAuthorLabel = new System.Windows.Forms.Label();
            this.lblApplicationReleaseDate = new System.Windows.Forms.Label();
            this.lblApplicationReleaseDateLabel = new System.Windows.Forms.Label();
            this.lblApplicationVersion = new System.Windows.Forms.Label();
            this.lblApplicationVersionLabel = new System.Windows.Forms.Label();
            this.lblApplicationName = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.layoutMain.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutMain
            // 
            this.layoutMain.ColumnCount = 1;
            this.layoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutMain.Controls.Add(this.pnlInfo, 0, 0);
            this.layoutMain.Controls.Add(this.pnlButtons, 0, 1);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Location = new System.Drawing.Point(0, 0);
            this.layoutMain.Name = "layoutMain";
            this.layoutMain.RowCount = 2;
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.layoutMain.Size = new System.Drawing.Size(394, 242);
            this.layoutMain.TabIndex = 0;
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.lblDescription2);
            this.pnlInfo.Controls.Add(this.btnOK);
            this.pnlInfo.Controls.Add(this.lblDescription1);
            this.pnlInfo.Controls.Add(this.lblApplicationAuthor);
            this.pnlInfo.Controls.Add(this.lblApplicationAuthorLabel);
            this.pnlInfo.Controls.Add(this.lblApplicationReleaseDate);
            this.pnlInfo.Controls.Add(this.lblApplicationReleaseDateLabel);
            this.pnlInfo.Controls.Add(this.lblApplicationVersion);
            this.pnlInfo.Controls.Add(this.lblApplicationVersionLabel);
            this.pnlInfo.Controls.Add(this.lblApplicationName);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInfo.Location = new System.Drawing.Point(3, 3);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(388, 236);
            this.pnlInfo.TabIndex = 0;
            // 
            // lblDescription2
            // 
            this.lblDescription2.AutoSize = true;
            this.lblDescription2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDescription2.Location = new System.Drawing.Point(30, 170);
            this.lblDescription2.Name = "lblDescription2";
            this.lblDescription2.Size = new System.Drawing.Size(334, 16);
            this.lblDescription2.TabIndex = 9;
            this.lblDescription2.Text = "diplomové práce \"Nástroje pro migraci provozních dat\"";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(304, 210);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblDescription1
            // 
            this.lblDescription1.AutoSize = true;
            this.lblDescription1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDescription1.Location = new System.Drawing.Point(30, 150);
            this.lblDescription1.Name = "lblDescription1";
            this.lblDescription1.Size = new System.Drawing.Size(290, 16);
            this.lblDescription1.TabIndex = 7;
            this.lblDescription1.Text = "Aplikace byla vytvořena v rámci praktické části ";
            // 
            // lblApplicationAuthor
            // 
            this.lblApplicationAuthor.AutoSize = true;
            this.lblApplicationAuthor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblApplicationAuthor.Location = new System.Drawing.Point(100, 110);
            this.lblApplicationAuthor.Name = "lblApplicationAuthor";
            this.lblApplicationAuthor.Size = new System.Drawing.Size(88, 16);
            this.lblApplicationAuthor.TabIndex = 6;
            this.lblApplicationAuthor.Text = "Jan Novák";
            // 
            // lblApplicationAuthorLabel
            // 
            this.lblApplicationAuthorLabel.AutoSize = true;
            this.lblApplicationAuthorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblApplicationAuthorLabel.Location = new System.Drawing.Point(30, 110);
            this.lblApplicationAuthorLabel.Name = "lblApplicationAuthorLabel";
            this.lblApplicationAuthorLabel.Size = new System.Drawing.Size(42, 16);
            this.lblApplicationAuthorLabel.TabIndex = 5;
            this.lblApplicationAuthorLabel.Text = "Autor:";
            // 
            // lblApplicationReleaseDate
            // 
            this.lblApplicationReleaseDate.AutoSize = true;
            this.lblApplicationReleaseDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblApplicationReleaseDate.Location = new System.Drawing.Point(100, 85);
            this.lblApplicationReleaseDate.Name = "lblApplicationReleaseDate";
            this.lblApplicationReleaseDate.Size = new System.Drawing.Size(56, 16);
            this.lblApplicationReleaseDate.TabIndex = 4;
            this.lblApplicationReleaseDate.Text = "3.5.2013";
            // 
            // lblApplicationReleaseDateLabel
            // 
            this.lblApplicationReleaseDateLabel.AutoSize = true;
            this.lblApplicationReleaseDateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblApplicationReleaseDateLabel.Location = new System.Drawing.Point(30, 85);
            this.lblApplicationReleaseDateLabel.Name = "lblApplicationReleaseDateLabel";
            this.lblApplicationReleaseDateLabel.Size = new System.Drawing.Size(50, 16);
            this.lblApplicationReleaseDateLabel.TabIndex = 3;
            this.lblApplicationReleaseDateLabel.Text = "Datum:";
            // 
            // lblApplicationVersion
            // 
            this.lblApplicationVersion.AutoSize = true;
            this.lblApplicationVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblApplicationVersion.Location = new System.Drawing.Point(100, 60);
            this.lblApplicationVersion.Name = "lblApplicationVersion";
            this.lblApplicationVersion.Size = new System.Drawing.Size(32, 16);
            this.lblApplicationVersion.TabIndex = 2;
            this.lblApplicationVersion.Text = "1.03";
            // 
            // lblApplicationVersionLabel
            // 
            this.lblApplicationVersionLabel.AutoSize = true;
            this.lblApplicationVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblApplicationVersionLabel.Location = new System.Drawing.Point(30, 60);
            this.lblApplicationVersionLabel.Name = "lblApplicationVersionLabel";
            this.lblApplicationVersionLabel.Size = new System.Drawing.Size(46, 16);
            this.lblApplicationVersionLabel.TabIndex = 1;
            this.lblApplicationVersionLabel.Text = "Verze:";
            // 
            // lblApplicationName
            // 
            this.lblApplicationName.AutoSize = true;
            this.lblApplicationName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblApplicationName.Location = new System.Drawing.Point(50, 15);
            this.lblApplicationName.Name = "lblApplicationName";
            this.lblApplicationName.Size = new System.Drawing.Size(288, 20);
            this.lblApplicationName.TabIndex = 0;
            this.lblApplicationName.Text = "Migrace dat pozemního šetření NIL";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.Location = new System.Drawing.Point(3, 245);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(388, 1);
            this.pnlButtons.TabIndex = 1;
            // 
            // FormAboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 242);
            this.Controls.Add(this.layoutMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "O aplikaci";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAboutBox_KeyDown);
            this.layoutMain.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel layoutMain;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label lblApplicationName;
        private System.Windows.Forms.Label lblApplicationAuthor;
        private System.Windows.Forms.Label lblApplicationAuthorLabel;
        private System.Windows.Forms.Label lblApplicationReleaseDate;
        private System.Windows.Forms.Label lblApplicationReleaseDateLabel;
        private System.Windows.Forms.Label lblApplicationVersion;
        private System.Windows.Forms.Label lblApplicationVersionLabel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblDescription1;
        private System.Windows.Forms.Label lblDescription2;
    }
}
