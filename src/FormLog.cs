/*
 * Shows a list of lines in a read-only multiline text box that scrolls both ways and fills a
 * resizable window, above a 35-pixel row holding one Zavřít button. Enter and Escape both close
 * the window through that button, and F12 passes the form to ApplicationSettings.FormToPng.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace dp
{
    /// <summary>
    /// Zpráva o průběhu migrace dat.
    /// </summary>
    public class FormLog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel layoutMain;
        private TextBox txtLog;
        private Panel pnlButtons;
        private Button btnClose;

        public FormLog(ArrayList log)
        {
            InitializeComponent();
            // The list must hold only strings, since ToArray(typeof(string)) throws
            // InvalidCastException on anything else. An empty list gives an empty box.
            txtLog.Lines = (string[])log.ToArray(typeof(string));
        }

        private void FormLog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) ApplicationSettings.FormToPng(this);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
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
            txtLog = new TextBox();
            pnlButtons = new Panel();
            btnClose = new Button();
            layoutMain.SuspendLayout();
            pnlButtons.SuspendLayout();
            SuspendLayout();

            layoutMain.ColumnCount = 1;
            layoutMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutMain.Controls.Add(txtLog, 0, 0);
            layoutMain.Controls.Add(pnlButtons, 0, 1);
            layoutMain.Dock = DockStyle.Fill;
            layoutMain.Name = "layoutMain";
            layoutMain.RowCount = 2;
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            layoutMain.Size = new Size(584, 462);

            txtLog.Dock = DockStyle.Fill;
            txtLog.Multiline = true;
            txtLog.Name = "txtLog";
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.TabIndex = 1;

            pnlButtons.Controls.Add(btnClose);
            pnlButtons.Dock = DockStyle.Fill;
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(578, 29);

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(500, 3);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 0;
            btnClose.Text = "Zavřít";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);

            AcceptButton = btnClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(584, 462);
            Controls.Add(layoutMain);
            KeyPreview = true;
            Name = "FormLog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zpráva o průběhu importu";
            KeyDown += new KeyEventHandler(FormLog_KeyDown);
            layoutMain.ResumeLayout(false);
            layoutMain.PerformLayout();
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
