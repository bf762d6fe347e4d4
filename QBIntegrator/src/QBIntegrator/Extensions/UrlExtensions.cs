using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace QBIntegrator.Extensions
{
    /// <summary>
    /// Query-string builders; each returns the url unchanged when there is nothing to add, so calls
    /// can be chained with optional values.
    /// </summary>
    public static class UrlExtensions
    {
        /// <summary>
        /// Appends a single encoded query parameter to the url when a value is given
        /// </summary>
        /// <param name="url"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string AddParameter(this string url, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return url;
            }

            // Only checks for any '?', so a url that already carries a query gets "&", e.g.
            // "a?x=1" becomes "a?x=1&n=v".
            var separator = url.Contains('?') ? "&" : "?";
            var encodedName = HttpUtility.UrlEncode(name);
            var encodedValue = HttpUtility.UrlEncode(value);
            return url + separator + encodedName + "=" + encodedValue;
        }

        /// <summary>
        /// Appends a repeated query parameter for every value in the list
        /// </summary>
        /// <param name="url"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string AddParameters(this string url, string name, List<string> value)
        {
            if (value == null || value.Count < 1)
            {
                return url;
            }

            // Names are not encoded here while values are; two values give "n=a&n=b" with each
            // value encoded.
            var parameters = name + "=" + string.Join("&" + name + "=", value.Select(HttpUtility.UrlEncode));
            var separator = url.Contains('?') ? "&" : "?";
            return url + separator + parameters;
        }

        /// <summary>
        /// Appends a repeated query parameter for every id in the list
        /// </summary>
        /// <param name="url"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string AddParameters(this string url, string name, List<Guid> value)
        {
            if (value == null || value.Count < 1)
            {
                return url;
            }

            // Each Guid is written in its default hyphenated form before encoding, e.g.
            // "ids=...&ids=...".
            var parameters = name + "=" + string.Join("&" + name + "=", value.Select(g => HttpUtility.UrlEncode(g.ToString())));
            var separator = url.Contains('?') ? "&" : "?";
            return url + separator + parameters;
        }
    }
}
