using System;

namespace SelteTia.Helpers
{
    /// <summary>
    /// Key-press checks for numeric text boxes.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// True when the key may be typed into a numeric box holding strControlText: digits and
        /// control keys always, one decimal point only when scale is allowed.
        /// </summary>
        public static Boolean IsNumeric(char pch, String strControlText, bool scale)
        {
            if (char.IsDigit(pch) || char.IsControl(pch))
            {
                return true;
            }

            return scale && pch == '.' && !(strControlText ?? "").Contains(".");
        }
    }
}
