/*
 * Shows a fixed-size login dialog whose server, port, database and user boxes are editable combo
 * boxes filled from the lists in ApplicationSettings, with the current Npg values typed in, and a
 * masked password box that starts empty. OK hands all five texts to Npg.SetConnection and then
 * closes. Storno, or Escape through CancelButton, only closes. Both buttons also set DialogResult,
 * so a caller using ShowDialog can tell them apart. KeyPreview lets F12 reach the form from any
 * control, and F12 passes the form to ApplicationSettings.FormToPng.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dp
{
    /// <summary>
    /// Přihlášení k databázi PostgreSQL. Nabízí servery, porty, databáze a uživatele uložené
    /// v dp.conf; OK předá zadané hodnoty instanci Npg, Storno nic nemění.
    /// </summary>
    public class FormConnection : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblServer;
        private Label lblPort;
        private Label lblDatabase;
        private Label lblUid;
        private Label lblPsw;
        private ComboBox cmbServer;
        private ComboBox cmbPort;
        private ComboBox cmbDatabase;
        private ComboBox cmbUid;
        private TextBox txtPsw;
        private Button btnOK;
        private Button btnStorno;

        /// <summary>
        /// Written to only from btnOK_Click; Storno leaves it untouched.
        /// </summary>
        private Npg _npg;

        public FormConnection(Npg npg) : this(npg, "Připojení k databázi PostgreSQL")
        {
        }

        /// <summary>
        /// InitializeComponent must run before Fill, because it creates the combo boxes. The
        /// password is never taken from npg.
        /// </summary>
        public FormConnection(Npg npg, string caption)
        {
            _npg = npg;
            InitializeComponent();
            Text = caption;
            Fill(cmbServer, ApplicationSettings.NpgServerIPList, npg.Server);
            Fill(cmbPort, ApplicationSettings.NpgServerPortList, npg.Port);
            Fill(cmbDatabase, ApplicationSettings.NpgDatabaseNameList, npg.Name);
            Fill(cmbUid, ApplicationSettings.NpgUidList, npg.Uid);
            txtPsw.Text = string.Empty;
        }

        /// <summary>
        /// Every entry of items goes into the drop-down, and then the editable text is set to
        /// value, so the current setting shows even if the list lacks it. The foreach casts each
        /// entry to string, so a non-string entry throws InvalidCastException.
        /// </summary>
        private static void Fill(ComboBox box, System.Collections.ArrayList items, string value)
        {
            foreach (string item in items) box.Items.Add(item);
            box.Text = value;
        }

        private void FormConnection_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) ApplicationSettings.FormToPng(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The raw texts go on unchecked, empty strings included.
            _npg.SetConnection(cmbServer.Text, cmbPort.Text, cmbDatabase.Text, cmbUid.Text, txtPsw.Text);
            Close();
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out rows 30 pixels apart. Row 2, for example, puts the label at (12, 75) and the
        /// box at (110, 72). The label's name is the box's name minus its first three characters,
        /// so cmbDatabase gives lblDatabase, and the box must be named before this call. TabIndex
        /// equals the row, so tabbing runs top to bottom and then reaches OK (5) and Storno (6).
        /// </summary>
        private void AddRow(Label label, Control box, string text, int row)
        {
            label.AutoSize = true;
            label.Location = new Point(12, 15 + row * 30);
            label.Name = "lbl" + box.Name.Substring(3);
            label.Text = text;
            box.Location = new Point(110, 12 + row * 30);
            box.Size = new Size(200, 21);
            box.TabIndex = row;
            Controls.Add(label);
            Controls.Add(box);
        }

        private void InitializeComponent()
        {
            lblServer = new Label();
            lblPort = new Label();
            lblDatabase = new Label();
            lblUid = new Label();
            lblPsw = new Label();
            cmbServer = new ComboBox();
            cmbPort = new ComboBox();
            cmbDatabase = new ComboBox();
            cmbUid = new ComboBox();
            txtPsw = new TextBox();
            btnOK = new Button();
            btnStorno = new Button();
            SuspendLayout();

            cmbServer.Name = "cmbServer";
            cmbPort.Name = "cmbPort";
            cmbDatabase.Name = "cmbDatabase";
            cmbUid.Name = "cmbUid";
            txtPsw.Name = "txtPsw";
            txtPsw.PasswordChar = '*';
            AddRow(lblServer, cmbServer, "Server:", 0);
            AddRow(lblPort, cmbPort, "Port:", 1);
            AddRow(lblDatabase, cmbDatabase, "Databáze:", 2);
            AddRow(lblUid, cmbUid, "Uživatel:", 3);
            AddRow(lblPsw, txtPsw, "Heslo:", 4);

            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(154, 165);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 5;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            btnStorno.DialogResult = DialogResult.Cancel;
            btnStorno.Location = new Point(235, 165);
            btnStorno.Name = "btnStorno";
            btnStorno.Size = new Size(75, 23);
            btnStorno.TabIndex = 6;
            btnStorno.Text = "Storno";
            btnStorno.UseVisualStyleBackColor = true;
            btnStorno.Click += new EventHandler(btnStorno_Click);

            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnStorno;
            ClientSize = new Size(324, 200);
            Controls.Add(btnOK);
            Controls.Add(btnStorno);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormConnection";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            KeyDown += new KeyEventHandler(FormConnection_KeyDown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
