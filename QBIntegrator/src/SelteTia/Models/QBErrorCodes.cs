/*
 * Gives names to two QuickBooks error codes as static Int32 fields.
 */
using System;

namespace SelteTia.Models
{
    public class QBErrorCodes
    {
        public QBErrorCodes() {}

        public static Int32 COMPANY_FILE_NOT_OPEN = -2147220472;
        public static Int32 COULD_NOT_START_QUICKBOOKS = -2147220457;
    }
}
