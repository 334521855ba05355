/*
 * Modal dialog that asks for a new configuration file name and gives it back through FileName with
 * an .xml suffix added. FileName stays "conf", with no suffix, when the dialog is cancelled or
 * closed before OK succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dp
{
    public class FormNewConfig : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel layoutMain;
        private Panel pnlMain;
        private GroupBox boxConfigName;
        private TextBox txtConfigName;
        private Panel pnlControls;
        private Button btnStorno;
        private Button btnOK;

        public string FileName
        {
            get { return _file_name; }
        }

        private string _file_name = "conf";

        public FormNewConfig()
        {
            InitializeComponent();
            txtConfigName.Text = _file_name;
        }

        private void FormNewConfig_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) ApplicationSettings.FormToPng(this);
        }

        /// <summary>
        /// An empty name only shows a warning, leaves FileName unchanged and keeps the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtConfigName.Text != string.Empty)
            {
                // For example, typing settings gives settings.xml; a name made only of spaces is
                // not empty and is accepted.
                _file_name = string.Format("{0}.xml", txtConfigName.Text);
                Close();
            }
            else
            {
                MessageBox.Show("Jméno nového souboru nemůže být prázdné.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // btnOK carries DialogResult.OK, so a click would close the modal dialog;
                // resetting it to None keeps the dialog open for another try.
                DialogResult = DialogResult.None;
            }
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            // btnStorno carries DialogResult.Cancel, so the caller sees Cancel and FileName keeps
            // its earlier value.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            layoutMain = new TableLayoutPanel();
            pnlMain = new Panel();
            boxConfigName = new GroupBox();
            txtConfigName = new TextBox();
            pnlControls = new Panel();
            btnStorno = new Button();
            btnOK = new Button();
            layoutMain.SuspendLayout();
            pnlMain.SuspendLayout();
            boxConfigName.SuspendLayout();
            pnlControls.SuspendLayout();
            SuspendLayout();

            layoutMain.ColumnCount = 1;
            layoutMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutMain.Controls.Add(pnlMain, 0, 0);
            layoutMain.Controls.Add(pnlControls, 0, 1);
            layoutMain.Dock = DockStyle.Fill;
            layoutMain.Location = new Point(0, 0);
            layoutMain.Name = "layoutMain";
            layoutMain.RowCount = 2;
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            layoutMain.Size = new Size(294, 82);
            layoutMain.TabIndex = 0;

            pnlMain.Controls.Add(boxConfigName);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(3, 3);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(288, 41);
            pnlMain.TabIndex = 0;

            boxConfigName.Controls.Add(txtConfigName);
            boxConfigName.Dock = DockStyle.Fill;
            boxConfigName.Location = new Point(0, 0);
            boxConfigName.Name = "boxConfigName";
            boxConfigName.Size = new Size(288, 41);
            boxConfigName.TabIndex = 0;
            boxConfigName.TabStop = false;
            boxConfigName.Text = "Zadejte jméno nového konfiguračního souboru:";

            txtConfigName.Dock = DockStyle.Fill;
            txtConfigName.Location = new Point(3, 16);
            txtConfigName.Name = "txtConfigName";
            txtConfigName.Size = new Size(282, 20);
            txtConfigName.TabIndex = 0;
            txtConfigName.TextAlign = HorizontalAlignment.Center;

            pnlControls.Controls.Add(btnStorno);
            pnlControls.Controls.Add(btnOK);
            pnlControls.Dock = DockStyle.Fill;
            pnlControls.Location = new Point(3, 50);
            pnlControls.Name = "pnlControls";
            pnlControls.Size = new Size(288, 29);
            pnlControls.TabIndex = 1;

            btnStorno.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnStorno.DialogResult = DialogResult.Cancel;
            btnStorno.Location = new Point(204, 3);
            btnStorno.Name = "btnStorno";
            btnStorno.Size = new Size(75, 23);
            btnStorno.TabIndex = 1;
            btnStorno.Text = "Storno";
            btnStorno.UseVisualStyleBackColor = true;
            btnStorno.Click += new EventHandler(btnStorno_Click);

            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(123, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnStorno;
            ClientSize = new Size(294, 82);
            Controls.Add(layoutMain);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormNewConfig";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Nový soubor";
            KeyDown += new KeyEventHandler(FormNewConfig_KeyDown);
            layoutMain.ResumeLayout(false);
            pnlMain.ResumeLayout(false);
            boxConfigName.ResumeLayout(false);
            boxConfigName.PerformLayout();
            pnlControls.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
