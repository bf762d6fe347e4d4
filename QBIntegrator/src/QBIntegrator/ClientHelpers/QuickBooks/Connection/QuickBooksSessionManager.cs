/*
 * Wraps the QBFC session manager and fills each call with values from configuration: the company
 * file path, the application id and name, and the qbXML major and minor versions. It also turns
 * the version's out parameters into a QuickBooksVersion object. QuickBooksConnection calls
 * OpenConnection and then BeginSession before any request is built or sent through
 * CreateMsgSetRequest and DoRequests.
 */
using System;
using Interop.QBFC15;
using SelteTia.Configuration;

namespace QBIntegrator.ClientHelpers.QuickBooks.Connection
{
    public class QuickBooksSessionManager : IQuickBooksSessionManager
    {
        IQBSessionManager _sessionManager;

        IQuickBooksConfiguration _quickBooksConfiguration;
        IAppConfiguration _appConfiguration;

        public QuickBooksSessionManager(SelteTia.Configuration.IQuickBooksConfiguration quickBooksConfiguration, IQBSessionManager sessionManager, IAppConfiguration appConfiguration)
        {
            //this point, we haven't talked to Quickbooks yet
            _sessionManager = sessionManager;
            _quickBooksConfiguration = quickBooksConfiguration;
            _appConfiguration = appConfiguration;
        }

        public void BeginSession()
        {
            // omDontCare lets QBFC open the company file in whatever mode QuickBooks currently
            // allows, single-user or multi-user.
            _sessionManager.BeginSession(_appConfiguration.GetQuickBooksFile(), ENOpenMode.omDontCare);
        }

        public void EndSession()
        {
            _sessionManager.EndSession();
        }

        public void CloseConnection()
        {
            _sessionManager.CloseConnection();
        }

        public void OpenConnection()
        {
            // The id and name sent here are the same values QuickBooksConnection writes to its
            // log.
            _sessionManager.OpenConnection(_appConfiguration.GetApplicationId(), _appConfiguration.GetApplicationName());
        }

        public IMsgSetRequest CreateMsgSetRequest()
        {
            // The message set uses the "US" country code, and its qbXML version comes from
            // configuration, so requests are built in that version's format.
            return _sessionManager.CreateMsgSetRequest("US", _quickBooksConfiguration.GetQuickBooksXMLMajorVersion(), _quickBooksConfiguration.GetQuickBooksXMLMinorVersion());
        }

        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            return _sessionManager.DoRequests(request);
        }

        public QuickBooksVersion GetVersion()
        {
            short major, minor, releaseNumber;
            ENReleaseLevel releaseLevel; 
            // QBFC returns the four version parts as out parameters, and they are copied into a
            // QuickBooksVersion below.
            _sessionManager.GetVersion(out major, out minor, out releaseLevel, out releaseNumber);

            return new QuickBooksVersion
            {
                major = major,
                minor = minor,
                releaseLevel = releaseLevel,
                relaseNumber = releaseNumber,
            };

        } 
    }

    /// <summary>
    /// Holds the version parts read from QuickBooks, which QuickBooksConnection stores in
    /// configuration.
    /// </summary>
    public class QuickBooksVersion
    {
        public short major { get; set; }
        public short minor { get; set; }
        public ENReleaseLevel releaseLevel { get; set; }
        public short relaseNumber { get; set; }

        public override string ToString()
        {
            // Example: major 13, minor 0 and relaseNumber 5 produce "13.0.5", then two spaces,
            // then the name of the release level's enum member.
            return string.Format("{0}.{1}.{2}  {3}", major, minor, relaseNumber, Enum.GetName(typeof(ENReleaseLevel), releaseLevel));
        }
    }
}
