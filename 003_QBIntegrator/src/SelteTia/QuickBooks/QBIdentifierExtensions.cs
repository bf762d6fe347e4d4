using System;

namespace SelteTia.QuickBooks
{
    public static class QBIdentifierExtensions
    {
        /// <summary>
        /// Sends each part that is present; when both are set, both setters are called and
        /// QuickBooks receives ListID and FullName together.
        /// </summary>
        public static void SetIQBBaseRef(this QBIdentifier identifier, Action<string> setListId, Action<string> setFullName)
        {
            if (!QBIdentifier.IsNullOrEmpty(identifier))
            {
                if (!string.IsNullOrWhiteSpace(identifier.ListID))
                {
                    setListId(identifier.ListID);
                }

                if (!string.IsNullOrWhiteSpace(identifier.FullName))
                {
                    setFullName(identifier.FullName);
                }
            }
        }
    }
}
