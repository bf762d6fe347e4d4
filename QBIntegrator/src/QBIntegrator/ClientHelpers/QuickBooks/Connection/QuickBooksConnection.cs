/*
 * Keeps one QuickBooks connection and session open for the whole process. The first GetSession
 * call opens a connection and then a session through the injected session manager, and Dispose
 * closes them again. The static connected flag records whether they are open, and every instance
 * shares it. OpenSession records the QuickBooks version in configuration and sets the flag only
 * after both steps succeed. On a COM failure it undoes whatever step succeeded and rethrows as
 * ApplicationException.
 */
using System;
using System.Runtime.InteropServices;
using SelteTia.Configuration;
using SelteTia.Logging;

namespace QBIntegrator.ClientHelpers.QuickBooks.Connection
{
    public class QuickBooksConnection : IQuickBooksConnection, IDisposable
    {
        private readonly IAppConfiguration _appConfiguration;
        private readonly IQuickBooksSessionManager _sessionManager;
        private readonly IGlobalLogger _globalLogger;

        /// <summary>
        /// Static, so every instance sees the same value, even though each instance holds its own
        /// session manager; if one instance has opened, another instance's GetSession skips
        /// OpenSession.
        /// </summary>
        private static bool connected;

        public static bool Connected { get => connected; set => connected = value; }

        public QuickBooksConnection(IGlobalLogger globalLogger, IAppConfiguration appConfiguration, IQuickBooksSessionManager sessionManager)
        {
            _appConfiguration = appConfiguration;
            _globalLogger = globalLogger;

            _sessionManager = sessionManager;
        }

        public IQuickBooksSessionManager GetSession()
        {
            // When OpenSession fails it throws, so a caller never gets the manager back after a
            // failed open.
            if (Connected) return _sessionManager;
            OpenSession();
            return _sessionManager;
        }

        /// <summary>
        /// Because the flag is shared, disposing any one instance clears the connected state for
        /// all of them.
        /// </summary>
        public void Dispose()
        {
            CloseSession();
        }

        private void OpenSession()
        {
            var appId = "";
            var appName = "";
            var connectionOpened = false;
            var sessionBegun = false;
            try
            {
                if (Connected)
                {
                    throw new ApplicationException("Connection already open");
                }

                appId = _appConfiguration.GetApplicationId();
                appName = _appConfiguration.GetApplicationName();

                // The connection must be open before a session can begin. Each flag is set right
                // after its step, so the catch block undoes only the steps that succeeded.
                _sessionManager.OpenConnection();
                connectionOpened = true;
                _sessionManager.BeginSession();
                sessionBegun = true;

                _appConfiguration.SetQuickBooksVersion(_sessionManager.GetVersion());
                
                _globalLogger.Info($"QuickBooks session opened for AppId:{appId} ApplicationName: {appName}");

                // Set last, so a failure at any earlier step leaves the flag false and the next
                // GetSession tries again.
                connected = true;
            }
            catch (COMException ex)
            {
                _globalLogger.Error($"Failed to open QuickBooks session with exception code: {ex.ErrorCode}", ex);
                // The flag is still false, so CloseSession skips EndSession and CloseConnection;
                // whatever was half-opened is released here first.
                try
                {
                    if (sessionBegun) _sessionManager.EndSession();
                    if (connectionOpened) _sessionManager.CloseConnection();
                }
                catch (COMException closeEx)
                {
                    _globalLogger.Error($"Failed to release QuickBooks session with exception code: {closeEx.ErrorCode}", closeEx);
                }
                CloseSession();
                // The original COMException is kept as the inner exception, and the message comes
                // from QBErrorCodes.GetError.
                throw new ApplicationException(QBErrorCodes.GetError(ex), ex);
            }
        }

        private void CloseSession()
        {
            try
            {
                // Teardown runs in reverse order of opening. If EndSession or CloseConnection
                // throws, the error is only logged, and the flag stays true because the reset
                // below is skipped.
                if (Connected)
                {
                    _sessionManager.EndSession();
                    _sessionManager.CloseConnection();
                }

                var appId = _appConfiguration.GetApplicationId();
                var appName = _appConfiguration.GetApplicationName();

                _globalLogger.Info($"QuickBooks session closed for AppId:{appId} ApplicationName: {appName}");

                connected = false;
            }
            catch (COMException ex)
            {
                _globalLogger.Error($"Failed to close QuickBooks session with exception code: {ex.ErrorCode}", ex);
            }
        }
    }
}
