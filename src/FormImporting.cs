/*
 * Shows a borderless progress window whose bar the caller moves through SetProgress, and F12 saves
 * the form as an image through ApplicationSettings.FormToPng.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dp
{
    public class FormImporting : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label txtImportLaunched;
        private ProgressBar barImportProgress;

        public FormImporting()
        {
            InitializeComponent();
        }

        private void FormImporting_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) ApplicationSettings.FormToPng(this);
        }

        public void SetProgress(int perc)
        {
            // The value must lie between the bar's Minimum and Maximum, which come from the
            // resources, or ProgressBar throws ArgumentOutOfRangeException.
            barImportProgress.Value = perc;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImporting));
            txtImportLaunched = new Label();
            barImportProgress = new ProgressBar();
            SuspendLayout();

            resources.ApplyResources(txtImportLaunched, "txtImportLaunched");
            txtImportLaunched.Name = "txtImportLaunched";

            resources.ApplyResources(barImportProgress, "barImportProgress");
            barImportProgress.Name = "barImportProgress";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(barImportProgress);
            Controls.Add(txtImportLaunched);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "FormImporting";
            ShowIcon = false;
            ShowInTaskbar = false;
            KeyDown += new KeyEventHandler(FormImporting_KeyDown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
