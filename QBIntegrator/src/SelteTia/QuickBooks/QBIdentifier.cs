using Interop.QBFC15;
using System.Linq;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    /// <summary>
    /// Wrapper of IQBBaseRef
    /// https://developer-static.intuit.com/qbSDK-current/Common/newOSR/IQBBaseRef.html
    /// Cannot return this class at this time because quickbooks client is not in our assembly
    /// Current solutions:
    /// 1. Get a few specific values from the IQBBaseRef within the method and return them in the return class
    /// 2. Use an extension to convert back to the IQBBaseRef when sending the object back to QuickBooks
    /// </summary>
    public class QBIdentifier
    {
        public string ListID { get; set; }
        public string FullName { get; set; }
        public string JobName { get; set; }

        /// <summary>
        /// True only when both ListID and FullName are null, empty or whitespace; either one is
        /// enough to reference a record.
        /// </summary>
        public bool IsEmpty()
        {
            if (!string.IsNullOrWhiteSpace(ListID))
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(FullName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Treats a null reference the same as an empty identifier, so callers need no separate
        /// null check.
        /// </summary>
        public static bool IsNullOrEmpty(QBIdentifier toCheck)
        {
            if (toCheck == null)
            {
                return true;
            }

            return toCheck.IsEmpty();
        }
    }
}
