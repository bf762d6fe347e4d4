/*
 * Dispose is declared directly rather than through IDisposable, so a using block cannot take this
 * interface.
 */
namespace SelteTia.QuickBooks.Connection
{
    public interface IQuickBooksConnection
    {
        IQuickBooksSessionManager GetSession();
        void Dispose();
    }
}
