/*
 * Contract for QuickBooks settings: the XML major and minor versions, the XML encoding, and a
 * QuickBooks version that can be both read and set.
 */
using QBIntegrator.ClientHelpers.QuickBooks.Connection;

namespace SelteTia.Configuration
{
    public interface IQuickBooksConfiguration
    {
        short GetQuickBooksXMLMajorVersion();
        short GetQuickBooksXMLMinorVersion();
        string GetQuickBooksXMLEncoding();

        QuickBooksVersion GetQuickBooksVersion();
        void SetQuickBooksVersion(QuickBooksVersion version);
    }
}
