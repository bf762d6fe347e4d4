/*
 * Turns COM exceptions raised by QuickBooks calls into messages a user can act on, keyed by the
 * exception's HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace SelteTia.Configuration
{

    public static class QBErrorCodes
    {
        public const int COMPANY_FILE_NOT_OPEN = -2147220472;
        public const int COULD_NOT_START_QUICKBOOKS = -2147220457;
        public const int QUICKBOOKS_NOT_SECURE = -2147220416;
        /// <summary>
        /// Compares ex.ErrorCode with the three constants. The company-file and could-not-start
        /// codes produce the same text, and any other code returns the exception's own message
        /// unchanged.
        /// </summary>
        public static string GetError(COMException ex)
        {
            string errorMessage = ex.Message;
            switch (ex.ErrorCode)
            {
                case COMPANY_FILE_NOT_OPEN:
                    errorMessage = "You must have QuickBooks running with the company" + Environment.NewLine + "file open to use this application.";
                    break;
                case COULD_NOT_START_QUICKBOOKS:
                    errorMessage = "You must have QuickBooks running with the company" + Environment.NewLine + "file open to use this application.";
                    break;
                case QUICKBOOKS_NOT_SECURE:
                    errorMessage = "Quickbooks can't return sensitive information" + Environment.NewLine + "if company file is not protected with a complex password";
                    break;
            }
            return errorMessage;
        }
    }
}
