using Interop.QBFC15;

namespace QBIntegrator.ClientHelpers.QuickBooks.Connection
{
    /// <summary>
    /// Gives access to QuickBooks sessions. GetSession may reopen a session, so callers should not
    /// keep a session across calls.
    /// </summary>
    public interface IQuickBooksConnection
    {
        /// <summary>
        /// Validates the current connections status and provides a new session if required.
        /// </summary>
        /// <returns></returns>
        IQuickBooksSessionManager GetSession();

        /// <summary>
        /// see IDispose for details
        /// </summary>
        void Dispose();
    }

    public interface IQuickBooksSessionManager
    {
        /// <summary>
        /// Opens a new QuickBooks session.
        /// </summary>
        void BeginSession();

        /// <summary>
        /// Closes the current QuickBooks session.
        /// </summary>
        void EndSession();

        /// <summary>
        /// Closes the current QuickBooks connection.
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Opens a new QuickBooks connection.
        /// </summary>
        void OpenConnection();

        /// <summary>
        /// Gets a new MsgSetRequest object for QuickBooks.
        /// </summary>
        /// <returns></returns>
        IMsgSetRequest CreateMsgSetRequest();

        /// <summary>
        /// Makes the request and collects the response message.
        /// </summary>
        /// <returns></returns>
        IMsgSetResponse DoRequests(IMsgSetRequest request);

        /// <summary>
        /// Gets the QuickBooks version of the current connection.
        /// </summary>
        /// <returns></returns>
        QuickBooksVersion GetVersion();
    }
}
