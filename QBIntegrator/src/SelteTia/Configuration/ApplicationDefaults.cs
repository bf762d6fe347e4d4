/*
 * Holds the fallback values AppConfiguration uses when app.config lacks a key, along with the
 * settings file and folder names and a factory for first-run settings. The fields are public
 * static and not readonly. Any code can reassign them, and that changes the fallback for every
 * later lookup in the process.
 */
using System;
using System.Collections.Generic;

namespace SelteTia.Configuration
{
    public class ApplicationDefaults
    {
        public static string ApplicationName = "Valravik™ QuickBooks Integrator";
        public static string LocalNeedleApiUrl = "https://localhost:63053/";

        public static string Environment = "Production";
        public static string LogglyCustomerToken = "YOUR_LOGGLY_CUSTOMER_TOKEN";
        public static string LogglyTransportProtocol = "Https";
        public static string LogglyHostName = "logs-01.loggly.com";
        public static string LogglyLogLevel = "Error";

        //Default values, values used if there is nothing in the app.config
        public static string ApplicationID = "";
        public static short QuickBooksXMLMajorVersion = 13;
        public static short QuickBooksXMLMinorVersion = 0;
        public static string QuickBooksXMLEncoding = "iso-8859-1";
        public static string QuickBooksFile = "";
        public static bool LoggingEnabled = true;
        public static int LogglyPort = 443;

        public static string SettingsFileName = "SelteTia.json";
        public static string ApplicationFolder = "Valravik";

        /// <summary>
        /// Builds a new instance on each call. Both sync timestamps are set seven days before the
        /// local time of the call, so a call made at noon on some day yields noon a week earlier.
        /// The auto-sync flags, the company id and the client key are not set here.
        /// </summary>
        public static MdlSettings GetDefaultMdlSettings()
        {
            return new MdlSettings
            {
                SyncTimeInterval = 30,
                QBSetupWizard = false,
                QuickBooksFile = "",
                QBCompanyName = "",
                LastCheckSync = DateTime.Now.AddDays(-7),
                LastNameSync = DateTime.Now.AddDays(-7),
                AccountLinks = new List<MdlAccount>(),
                PageSize = 25
            };
        }
    }
}
