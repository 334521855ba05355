/*
 * Shows a borderless white window centred on the screen, with the application name and version
 * from ApplicationSettings. The window closes itself on the first tick of its timer, which is
 * enabled during construction with a 2000 ms interval. F12 passes the form to
 * ApplicationSettings.FormToPng.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dp
{
    /// <summary>
    /// Úvodní obrazovka aplikace. FormMain ji spouští ve vlastním vlákně; okno se po 2000 ms
    /// zavře samo a FormMain na konec vlákna počká.
    /// </summary>
    public class FormSplashScreen : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblApplicationName;
        private Label lblApplicationVersion;
        private Timer timerClose;

        public FormSplashScreen()
        {
            InitializeComponent();
            lblApplicationName.Text = ApplicationSettings.ApplicationName;
            lblApplicationVersion.Text = string.Format("verze {0}", ApplicationSettings.ApplicationVersion);
        }

        private void FormSplashScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) ApplicationSettings.FormToPng(this);
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first keeps a later tick from calling Close again on the closing
            // form.
            timerClose.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns timerClose, so disposing the form also disposes the timer.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblApplicationName = new Label();
            lblApplicationVersion = new Label();
            timerClose = new Timer(components);
            SuspendLayout();

            lblApplicationName.Dock = DockStyle.Fill;
            lblApplicationName.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            lblApplicationName.Name = "lblApplicationName";
            lblApplicationName.TextAlign = ContentAlignment.MiddleCenter;

            lblApplicationVersion.Dock = DockStyle.Bottom;
            lblApplicationVersion.Name = "lblApplicationVersion";
            lblApplicationVersion.Size = new Size(450, 40);
            lblApplicationVersion.TextAlign = ContentAlignment.MiddleCenter;

            timerClose.Interval = 2000;
            timerClose.Enabled = true;
            timerClose.Tick += new EventHandler(timerClose_Tick);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(450, 200);
            Controls.Add(lblApplicationName);
            Controls.Add(lblApplicationVersion);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "FormSplashScreen";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FormSplashScreen";
            KeyDown += new KeyEventHandler(FormSplashScreen_KeyDown);
            ResumeLayout(false);
        }
    }
}
