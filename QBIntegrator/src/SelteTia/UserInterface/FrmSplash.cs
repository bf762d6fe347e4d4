using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelteTia.UserInterface
{
    /// <summary>
    /// First window: loads the settings, asks for the firm's company id when none is saved, then
    /// signs the user in. The sign-in window opens the main window; the splash stays hidden behind
    /// it and keeps the message loop alive until the main window ends the application.
    /// </summary>
    public class FrmSplash : Form
    {
        private readonly IFormFactory _formFactory;
        private Label lblTitle;
        private Label lblStatus;

        public FrmSplash(IFormFactory formFactory)
        {
            _formFactory = formFactory;
            InitializeComponent();
            Text = Common.ApplicationName;
        }

        private void FrmSplash_Shown(object sender, EventArgs e)
        {
            lblStatus.Text = "Loading settings...";
            lblStatus.Refresh();
            AppSettings.GetSettings();

            // Without a company id there is nothing to sign in to, so the application ends.
            if (string.IsNullOrWhiteSpace(Common.Settings.VALRAVIKCompanyId)
                && _formFactory.CreateForm<FrmCompanyId>().ShowDialog(this) != DialogResult.OK)
            {
                Close();
                return;
            }

            Hide();
            if (_formFactory.CreateForm<FrmLogin>().ShowDialog() != DialogResult.OK)
            {
                Close();
            }
        }

        private void InitializeComponent()
        {
            lblTitle = new Label { Location = new Point(12, 30), Size = new Size(376, 30), Name = "lblTitle", TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold), Text = Common.ApplicationName };
            lblStatus = new Label { Location = new Point(12, 80), Size = new Size(376, 20), Name = "lblStatus", TextAlign = ContentAlignment.MiddleCenter };
            ClientSize = new Size(400, 130);
            Controls.AddRange(new Control[] { lblTitle, lblStatus });
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Name = "FrmSplash";
            Shown += FrmSplash_Shown;
        }
    }
}
