/*
 * Wraps a QBFC session: open the connection and begin the session before building and sending a
 * message set, then end the session and close the connection.
 */
using Interop.QBFC15;

namespace SelteTia.QuickBooks.Connection
{
    public interface IQuickBooksSessionManager
    {
        void BeginSession();
        void EndSession();
        void CloseConnection();
        void OpenConnection();
        IMsgSetRequest CreateMsgSetRequest();
        IMsgSetResponse DoRequests(IMsgSetRequest request);
        QuickBooksVersion GetVersion();
    }
}
