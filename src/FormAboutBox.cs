/*
 * Shows a fixed-size about dialog. Its name, version, release date and author labels are
 * overwritten from ApplicationSettings after the layout is built. F12 saves an image of the form,
 * and OK closes it.
 */
using System;
using System.Windows.Forms;

namespace dp
{
    public partial class FormAboutBox : Form
    {
        public FormAboutBox()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the labels exist only after it.
            Initialize();
        }

        #region Akce
        /// <summary>
        /// Naplní informace o aplikaci.
        /// </summary>
        public void Initialize()
        {
            lblApplicationName.Text = ApplicationSettings.ApplicationName;
            lblApplicationVersion.Text = ApplicationSettings.ApplicationVersion;
            lblApplicationReleaseDate.Text = ApplicationSettings.ReleaseDate;
            lblApplicationAuthor.Text = ApplicationSettings.ApplicationAuthor;
        }
        #endregion

        #region Events
        /// <summary>
        /// Uložení snímku aplikace.
        /// </summary>
        private void FormAboutBox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so F12 reaches it even when the OK button has focus.
            if (e.KeyCode == Keys.F12)
            {
                ApplicationSettings.FormToPng(this);
            }
        }

        /// <summary>
        /// Ukončení okna.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
