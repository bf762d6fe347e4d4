using Microsoft.Identity.Client;
using QBIntegrator.Models.Valravik.Login;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;

namespace SelteTia.Configuration
{
    /// <summary>
    /// Process-wide values behind Common: app.config keys (falling back to ApplicationDefaults) and
    /// the state shared while the app runs.
    /// </summary>
    public class AppConfig
    {
        public static AppConfig Instance { get; } = new AppConfig();

        public static MdlSettings Settings { get; set; }
        public static bool StopAutoSync { get; set; }
        public static List<Needles.MdlPrefix> NeedleNamePrefixes { get; set; }
        public static MdlLogin NeedleApiUser { get; set; }
        public static IPublicClientApplication PublicClientApp { get; set; }

        public string ApplicationName => Read("ApplicationName", ApplicationDefaults.ApplicationName);

        public string QuickBookVersion => Read("QuickBooksXMLMajorVersion", ApplicationDefaults.QuickBooksXMLMajorVersion.ToString())
            + "." + Read("QuickBooksXMLMinorVersion", ApplicationDefaults.QuickBooksXMLMinorVersion.ToString());

        public string XMLEncoding => Read("QuickBooksXMLEncoding", ApplicationDefaults.QuickBooksXMLEncoding);

        public string CurrentVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public string SignInProxy => Read("SignInProxy", "");

        public string IntegrationId => Read("QBIntegrationId", "");

        // Read once: under Mono the first use of System.Web (HttpUtility in the web helpers) swaps
        // the configuration system, and appSettings read after that come back empty.
        private static readonly NameValueCollection AppSettings = new NameValueCollection(ConfigurationManager.AppSettings);

        private static string Read(string key, string defaultValue)
        {
            return AppSettings[key] ?? defaultValue;
        }
    }
}
