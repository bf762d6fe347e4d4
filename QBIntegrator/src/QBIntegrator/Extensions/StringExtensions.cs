using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace QBIntegrator.Extensions
{
    /// <summary>
    /// String helpers that Common forwards to.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Cuts the text to at most length characters (QuickBooks names allow 41).
        /// </summary>
        public static string Truncate(this string source, int length)
        {
            if (string.IsNullOrEmpty(source) || source.Length <= length)
            {
                return source;
            }

            return source.Substring(0, length);
        }

        /// <summary>
        /// Joins part onto the text with the separator; an empty part or text adds no separator.
        /// </summary>
        public static string AddPart(this string source, string separator, string part)
        {
            if (string.IsNullOrWhiteSpace(part))
            {
                return source;
            }

            return string.IsNullOrWhiteSpace(source) ? part : source + separator + part;
        }

        /// <summary>
        /// Name with the reference id appended, kept within the 41 characters of a QuickBooks name.
        /// </summary>
        public static string FormatPartyName(this string name, int referenceID)
        {
            var suffix = " (" + referenceID + ")";
            return (name ?? string.Empty).Truncate(41 - suffix.Length) + suffix;
        }

        /// <summary>
        /// As FormatPartyName, with the reference id added a second time for a name already taken.
        /// </summary>
        public static string FormatPartyNameAddTwice(this string name, int referenceID)
        {
            var suffix = " (" + referenceID + ")(" + referenceID + ")";
            return (name ?? string.Empty).Truncate(41 - suffix.Length) + suffix;
        }

        /// <summary>
        /// Keeps only the digits of a tax id (federal identification number).
        /// </summary>
        public static string GetValidFIN(this string source)
        {
            return new string((source ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// False instead of an exception when the text is not a JSON object.
        /// </summary>
        public static bool TryParseJson(this string json, out JObject jObject)
        {
            try
            {
                jObject = JObject.Parse(json);
                return true;
            }
            catch (JsonReaderException)
            {
                jObject = null;
                return false;
            }
        }

        public static string EncryptString(this string message)
        {
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(message), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string DecryptString(this string message)
        {
            var data = ProtectedData.Unprotect(Convert.FromBase64String(message), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }

        public static string Base64Encode(this string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        public static string Base64Decode(this string base64EncodedData)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData));
        }
    }
}
