/*
 * Provides the sign-in every web and window test runs first, and tests the sign-in paths: an
 * Office 365 token, a token refresh, and how the API service turns error answers into null or
 * exceptions. Web.SignIn restarts the test server and reloads the settings. It then points the
 * settings at the demo firm and the test company and signs in through the login form with fixed
 * credentials. Get resolves a type from the fixture's kernel. Tests share static state on Common,
 * so each test signs in again before changing the user or token.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using AS.Core.Exceptions;
using Ninject;
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.ClientHelpers.Valravik;
using QBIntegrator.Configuration;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.Login;
using QBIntegrator.Models.Valravik.TimesAndValues;
using QBIntegrator.Tests.Program;
using SelteTia;
using SelteTia.Models;
using SelteTia.UserInterface;
using Xunit;

namespace QBIntegrator.Tests.Web
{
    /// <summary>
    /// Signs in as the program does before its web helpers run.
    /// </summary>
    internal static class Web
    {
        internal const string Company = "Harbor Street Law";

        internal static MdlLogin SignIn(ProgramFixture fixture)
        {
            // Every test starts from data.json again.
            fixture.Server.Stop();
            fixture.Server.Start(fixture.Server.Port);
            AppSettings.GetSettings();
            // The program's settings store replaces Common.Settings when first read.
            fixture.Get<IJsonFileSettings>().GetQBCompanyName();
            // These are set only after the settings store has been read, because that read
            // replaces Common.Settings and would drop values set earlier.
            Common.Settings.VALRAVIKCompanyId = "DEMOFIRM";
            Common.Settings.QBCompanyName = Company;
            // The form is disposed after signing in. The async sign-in is waited on synchronously
            // because the test constructors that call SignIn cannot await.
            using (var login = fixture.Kernel.Get<FrmLogin>())
                return login.SignInAsync("jdoe", "Passw0rd!").GetAwaiter().GetResult();
        }

        internal static T Get<T>(this ProgramFixture fixture) => fixture.Kernel.Get<T>();
    }

    [Collection("Program")]
    public class SignInTests
    {
        private readonly ProgramFixture _fixture;

        public SignInTests(ProgramFixture fixture)
        {
            _fixture = fixture;
            Web.SignIn(fixture);
        }

        /// <summary>
        /// Builds an unsigned token: a fixed header, the payload in base64url form (padding
        /// trimmed, '+' and '/' turned into '-' and '_'), and an empty signature after the final
        /// dot.
        /// </summary>
        private static string Jwt(string payload) =>
            "eyJhbGciOiJub25lIn0." + Convert.ToBase64String(Encoding.UTF8.GetBytes(payload)).TrimEnd('=').Replace('+', '-').Replace('/', '_') + ".";

        [Fact]
        public async Task O365TokenOfAKnownUserSignsIn()
        {
            // The user is cleared first, so the assertions below pass only if the token sign-in
            // sets Common.NeedleApiUser.
            Common.NeedleApiUser = null;
            var login = _fixture.Get<IValravikLogin>();

            await login.LoginWithO365Token("DEMOFIRM", Jwt("{\"upn\":\"jdoe@demofirm.test\"}"));

            Assert.Equal("jdoe", Common.NeedleApiUser.UserName);
            Assert.Equal(_fixture.Server.BaseUrl, Common.NeedleApiBaseUrl);
            Assert.True(_fixture.Get<IFirmPreferencesHelper>().GetFirmPreferences().ActivateTimeTab);
            // A upn the server does not know is expected to throw UnauthorizedException.
            await Assert.ThrowsAsync<UnauthorizedException>(() => login.LoginWithO365Token("DEMOFIRM", Jwt("{\"upn\":\"nobody@demofirm.test\"}")));
        }

        [Fact]
        public async Task RefreshedTokenReplacesTheOldOne()
        {
            var user = Common.NeedleApiUser;
            // The old token is kept so it can be put back later and shown to be rejected.
            var oldToken = user.AccessToken;

            await _fixture.Get<IValravikLogin>().RefreshTokenAsync(user);

            Assert.NotEqual(oldToken, user.AccessToken);
            Assert.True(_fixture.Get<IFirmPreferencesHelper>().GetFirmPreferences().ActivateTimeTab);
            // Once the old token is put back, the next call is expected to fail with a
            // WebException mentioning Unauthorized, so the refresh must have replaced the token on
            // the server as well.
            user.AccessToken = oldToken;
            Assert.Contains("Unauthorized", Assert.Throws<WebException>(() => _fixture.Get<IFirmPreferencesHelper>().GetFirmPreferences()).Message);
        }

        [Fact]
        public void ApiServiceAnswersNotFoundAsNullBadRequestAndUnauthorizedAsErrors()
        {
            // An unknown id gives null rather than an exception, a value code the server does not
            // know gives BadRequestException carrying the server's message, and an unknown token
            // gives a WebException.
            Assert.Null(_fixture.Get<INameHelper>().GetNameById(Guid.NewGuid()));

            var bad = Assert.Throws<BadRequestException>(() => _fixture.Get<ITimesAndValuesHelper>().CreateNewValueItem(new TimeAndValueCreateVM { ValueCodeId = Guid.NewGuid() }));
            Assert.Contains("ValueCodeId does not name a value code", bad.Message);

            Common.NeedleApiUser.AccessToken = "expired";
            Assert.Contains("Unauthorized", Assert.Throws<WebException>(() => _fixture.Get<INameHelper>().GetNameById(Guid.NewGuid())).Message);
        }
    }
}
