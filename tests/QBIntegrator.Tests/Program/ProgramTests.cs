/*
 * Resolves windows from the fixture's kernel and drives them as a user would, by setting control
 * values and calling PerformClick. The exception is sign-in, where SignInAsync and APISignIn are
 * called directly against the fixture's server. Results are read from the static Common state,
 * from the kernel's IApplicationUser, and from the settings file read back by SavedSettings.
 * Common and the settings file outlive each test, and the collection runs tests one at a time. So
 * the constructor reloads the settings, sets the company id back, and clears the signed-in user
 * before every test.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ninject;
using QBIntegrator.ClientHelpers.Valravik;
using QBIntegrator.Configuration;
using SelteTia;
using SelteTia.Configuration;
using SelteTia.Models;
using SelteTia.UserInterface;
using Xunit;
using static QBIntegrator.Tests.Program.ProgramFixture;

namespace QBIntegrator.Tests.Program
{
    /// <summary>
    /// The start, sign-in and settings windows, joined as NinjectBindings joins them, against the
    /// web-service stand-in.
    /// </summary>
    [Collection("Program")]
    public class ProgramTests
    {
        /// <summary>
        /// The collection-wide fixture, holding the kernel and the server every test uses.
        /// </summary>
        private readonly ProgramFixture _fixture;

        /// <summary>
        /// Runs before each test, since xUnit builds a new instance for each one.
        /// </summary>
        public ProgramTests(ProgramFixture fixture)
        {
            _fixture = fixture;
            AppSettings.GetSettings();
            Common.Settings.VALRAVIKCompanyId = "DEMOFIRM";
            // Cleared so a user signed in by an earlier test can't satisfy the checks of a later
            // one.
            Common.NeedleApiUser = null;
        }

        [Fact]
        public void KernelBuildsTheStartWindowAndEveryBoundWindow()
        {
            // Lists the windows the kernel binds: the start window, sign-in, settings, the linking
            // dialogs and the posting confirmation.
            var forms = new[] { typeof(FrmSplash), typeof(FrmLogin), typeof(FrmTwoFactorAuthentication), typeof(FrmCompanyId), typeof(FrmPendingTransaction), typeof(FrmSetupWizard),
                typeof(FrmSettings), typeof(FrmNameLinking), typeof(FrmNameLinkDetail), typeof(FrmNameCreateDetail), typeof(FrmQBEntityLookup), typeof(FrmQBPostConfirm) };
            foreach (var type in forms)
            {
                // Each window is resolved, checked to be exactly the type asked for, and disposed
                // at once.
                using (var form = (Form)_fixture.Kernel.Get(type))
                    Assert.Equal(type, form.GetType());
            }
        }

        [Fact]
        public async Task PasswordSignInSetsTheUserAndTheApiBase()
        {
            using (var login = _fixture.Kernel.Get<FrmLogin>())
            {
                var result = await login.SignInAsync("jdoe", "Passw0rd!");

                Assert.False(string.IsNullOrEmpty(result.AccessToken));
                // The very result object, not a copy of it, is kept as the signed-in user.
                Assert.Same(result, Common.NeedleApiUser);
                Assert.Equal("jdoe", _fixture.Kernel.Get<IApplicationUser>().UserName);
                // Sign-in points the API base at the fixture server's address.
                Assert.Equal(_fixture.Server.BaseUrl, Common.NeedleApiBaseUrl);
            }
        }

        [Fact]
        public async Task RefusedPasswordLeavesNoUser()
        {
            using (var login = _fixture.Kernel.Get<FrmLogin>())
            {
                var result = await login.SignInAsync("jdoe", "wrong");

                // The refusal comes back as a result with a message, not as an exception.
                Assert.False(result.IsAuthenticated);
                Assert.Equal("User and/or password are incorrect", result.Message);
                // The user the constructor cleared stays null after a refused sign-in.
                Assert.Null(Common.NeedleApiUser);
            }
        }

        [Fact]
        public async Task SecondFactorIsVerifiedAndTheNextSignInPasses()
        {
            // Removes the stored ClientKey registry value first, so this sign-in starts without
            // one and is asked for a second factor.
            ClearClientKey();
            var pending = await _fixture.Kernel.Get<IValravikLogin>().APISignIn("asmith", "Secret#22", "DEMOFIRM");
            Assert.Equal("TwoFactorRequired", pending.SigninRequest.Status);

            using (var twoFactor = _fixture.Kernel.Get<FrmTwoFactorAuthentication>())
            {
                // Set before Show: the contact list, checked after showing, is filled from this
                // pending sign-in's first fragment.
                twoFactor.Login = pending;
                twoFactor.Show();
                Assert.Equal(pending.SigninRequest.Fragments[0], Find<ComboBox>(twoFactor, "cmbContacts").Text);
                Find<Button>(twoFactor, "btnSendCode").PerformClick();
                Assert.StartsWith("A code was sent", Find<Label>(twoFactor, "lblStatus").Text);
                Find<TextBox>(twoFactor, "txtCode").Text = "246810";
                // The code is verified, and the dialog closes with OK.
                Find<Button>(twoFactor, "btnVerify").PerformClick();
                Assert.Equal(DialogResult.OK, twoFactor.DialogResult);
            }

            using (var login = _fixture.Kernel.Get<FrmLogin>())
            {
                // The same credentials sign in again, and this time they return a token.
                var result = await login.SignInAsync("asmith", "Secret#22");
                Assert.False(string.IsNullOrEmpty(result.AccessToken));
                Assert.Equal("asmith", Common.NeedleApiUser.UserName);
            }
        }

        [Fact]
        public void CompanyIdIsSaved()
        {
            using (var form = _fixture.Kernel.Get<FrmCompanyId>())
            {
                form.Show();
                // Padded with spaces, so that the saved value shows it is trimmed.
                Find<TextBox>(form, "txtCompanyId").Text = " OTHERFIRM ";
                Find<Button>(form, "btnOk").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Read from the file, not from Common.Settings, so the check proves the value was
                // saved.
                Assert.Equal("OTHERFIRM", SavedSettings().VALRAVIKCompanyId);
            }
        }

        [Fact]
        public void MalformedSettingsFileGivesTheDefaults()
        {
            var file = AppSettings<MdlSettings>.GetFileName();
            // The real file's text is kept, so the finally block can write it back and reload it
            // for the tests that follow.
            var saved = File.ReadAllText(file);
            try
            {
                File.WriteAllText(file, "{ not json");
                AppSettings.GetSettings();
                // The unreadable file yields default settings, with no company id.
                Assert.Null(Common.Settings.VALRAVIKCompanyId);
                // A fresh JsonFileSettings reads the default sync interval, not one saved earlier.
                Assert.Equal(ApplicationDefaults.GetDefaultMdlSettings().SyncTimeInterval, new JsonFileSettings().GetSyncTimeInterval());
            }
            finally
            {
                File.WriteAllText(file, saved);
                AppSettings.GetSettings();
            }
        }

        [Fact]
        public void SetupWizardSavesTheCompany()
        {
            using (var form = _fixture.Kernel.Get<FrmSetupWizard>())
            {
                form.Show();
                Find<TextBox>(form, "txtCompanyFile").Text = "/data/Demo Company.qbw";
                Find<TextBox>(form, "txtCompanyName").Text = "Demo Company";
                Find<Button>(form, "btnOk").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                var saved = SavedSettings();
                // Saving the wizard also marks setup as done, alongside the file path and company
                // name.
                Assert.True(saved.QBSetupWizard);
                Assert.Equal("/data/Demo Company.qbw", saved.QuickBooksFile);
                Assert.Equal("Demo Company", saved.QBCompanyName);
            }
        }

        [Fact]
        public void SettingsAreSavedAndLogOutIsReported()
        {
            using (var form = _fixture.Kernel.Get<FrmSettings>())
            {
                form.Show();
                // Several settings are changed in one save, so one read-back checks they were all
                // written.
                Find<NumericUpDown>(form, "numSyncTimeInterval").Value = 15;
                Find<CheckBox>(form, "chkAutoSyncNames").Checked = true;
                Find<NumericUpDown>(form, "numPageSize").Value = 40;
                Find<Button>(form, "btnSave").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Saving alone is not a log out.
                Assert.False(form.LogOut);
                var saved = SavedSettings();
                Assert.Equal(15, saved.SyncTimeInterval);
                Assert.True(saved.AutoSyncNames);
                Assert.Equal(40, saved.PageSize);
            }

            // A second settings window is opened fresh, so LogOut can only come from the log-out
            // button.
            using (var form = _fixture.Kernel.Get<FrmSettings>())
            {
                form.Show();
                Find<Button>(form, "btnLogOut").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The log-out button also closes with OK, and only LogOut tells it apart from
                // Save.
                Assert.True(form.LogOut);
            }
        }
    }
}
