/*
 * Feeds a QBIdentifier's ListID and FullName to caller-supplied setter callbacks so a reference
 * object can be filled. A null or empty identifier calls neither, and each blank value is skipped.
 */
using System;

namespace QBIntegrator.ClientHelpers.QuickBooks
{
    public static class QBIdentifierExtensions
    {
        public static void SetIQBBaseRef(this QBIdentifier identifier, Action<string> listId, Action<string> fullName)
        {
            if (!QBIdentifier.IsNullOrEmpty(identifier))
            {
                if (!string.IsNullOrWhiteSpace(identifier.ListID))
                {
                    listId(identifier.ListID);
                }

                if (!string.IsNullOrWhiteSpace(identifier.FullName))
                {
                    fullName(identifier.FullName);
                }
            }
        }
    }
}
