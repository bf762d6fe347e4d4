/*
 * Opens and closes one QuickBooks connection and session through an injected session manager, and
 * tracks the open state in a static flag shared by every instance. GetSession opens the connection
 * and begins a session only when the flag is false, then returns the manager. Dispose ends the
 * session and closes the connection. A failed open undoes the steps it completed and throws an
 * ApplicationException whose message is looked up from the COM error.
 */
using System;
using System.Runtime.InteropServices;
using SelteTia.Configuration;

namespace SelteTia.QuickBooks.Connection
{
    public class QuickBooksConnection : IQuickBooksConnection, IDisposable
    {
        private readonly IAppConfiguration _appConfiguration;
        private readonly IQuickBooksSessionManager _sessionManager;
        private readonly IGlobalLogger _globalLogger;

        /// <summary>
        /// Static, so one instance's open or close is seen by every instance in the process.
        /// </summary>
        private static bool connected;

        public static bool Connected
        {
            get => connected;
            set => connected = value;
        }

        public QuickBooksConnection(IGlobalLogger globalLogger, IAppConfiguration appConfiguration, IQuickBooksSessionManager sessionManager)
        {
            _appConfiguration = appConfiguration;
            _globalLogger = globalLogger;
            _sessionManager = sessionManager;
        }

        public IQuickBooksSessionManager GetSession()
        {
            if (Connected)
            {
                return _sessionManager;
            }

            OpenSession();
            return _sessionManager;
        }

        public void Dispose()
        {
            CloseSession();
        }

        private void OpenSession()
        {
            var connectionOpened = false;
            var sessionBegun = false;
            try
            {
                if (Connected)
                {
                    // This is not a COMException, so it skips the cleanup below.
                    throw new ApplicationException("Connection already open");
                }

                var appId = _appConfiguration.GetApplicationId();
                var appName = _appConfiguration.GetApplicationName();

                _sessionManager.OpenConnection();
                connectionOpened = true;
                _sessionManager.BeginSession();
                sessionBegun = true;
                _appConfiguration.SetQuickBooksVersion(_sessionManager.GetVersion());

                _globalLogger.Info($"QuickBooks session opened for AppId:{appId} ApplicationName: {appName}");
                connected = true;
            }
            catch (COMException ex)
            {
                _globalLogger.Error($"Failed to open QuickBooks session with exception code: {ex.ErrorCode}");
                // Setting the flag lets the CloseSession call below end the session and close the
                // connection. When only the connection was opened, it is closed directly here,
                // because CloseSession would skip it while the flag is false.
                if (sessionBegun)
                {
                    connected = true;
                }
                else if (connectionOpened)
                {
                    try
                    {
                        _sessionManager.CloseConnection();
                    }
                    catch (COMException closeEx)
                    {
                        _globalLogger.Error($"Failed to close QuickBooks session with exception code: {closeEx.ErrorCode}");
                    }
                }
                CloseSession();
                throw new ApplicationException(QBErrorCodes.GetError(ex), ex);
            }
        }

        private void CloseSession()
        {
            try
            {
                if (Connected)
                {
                    _sessionManager.EndSession();
                    _sessionManager.CloseConnection();
                }

                var appId = _appConfiguration.GetApplicationId();
                var appName = _appConfiguration.GetApplicationName();
                _globalLogger.Info($"QuickBooks session closed for AppId:{appId} ApplicationName: {appName}");
                // Reached even when nothing was open; if EndSession or CloseConnection throws,
                // this line is skipped and the flag stays true.
                connected = false;
            }
            catch (COMException ex)
            {
                _globalLogger.Error($"Failed to close QuickBooks session with exception code: {ex.ErrorCode}");
            }
        }
    }
}
