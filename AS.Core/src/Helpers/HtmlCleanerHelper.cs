using System;
using System.Net;
using System.Text.RegularExpressions;

namespace AS.Core.Helpers
{
    /// <summary>
    /// Turns HTML into plain text for comparisons in reports.
    /// </summary>
    public static class HtmlCleanerHelper
    {
        /// <summary>
        /// Caps each regex run at two seconds so very large or pathological input cannot stall the
        /// caller.
        /// </summary>
        private static readonly TimeSpan RegexTimeout = TimeSpan.FromSeconds(2);
        /// <summary>
        /// Alternatives are tried in order, so comments and whole style/script blocks are removed
        /// before the generic tag rule can strip only their tags and leave the contents behind.
        /// </summary>
        private static readonly Regex CombinedRegex = new Regex(
            "<!--.*?-->|" +                        // HTML comments
            "<(style\\b[^>]*>.*?</style\\b[^>]*>)|" +  // Disallowed tags
            "<(script\\b[^>]*>.*?</script\\b[^>]*>)|" +
            "<(?:[^><=]|='[^']*'|=\"[^\"]*\"|=[^'\"][^\\s>]*)*>|" +  // Generic tags
            "\\sstyle\\s*=\\s*\"[^\"]*\"",  // Style attributes
            RegexOptions.Compiled | RegexOptions.Singleline, RegexTimeout);
        /// <summary>
        /// Trims both ends and, where three or more whitespace characters run together, removes the
        /// inner ones so a pair stays; "a    b" becomes "a  b".
        /// </summary>
        private static readonly Regex WhiteSpaceRegex = new Regex(
            "^\\s+|\\s+$|(?<=\\s)(\\s+)(?=\\s)",
            RegexOptions.Compiled | RegexOptions.Singleline, RegexTimeout);

        /// <summary>
        /// Extracts the text from an HTML string to avoid mismatches on reports due to HTML tags.
        /// This method does not remove the URL with the email text.
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static string GetText(string html)
        {
            if (string.IsNullOrWhiteSpace(html)) return string.Empty;

            // Decoding happens first, so encoded markup such as &lt;b&gt; becomes a tag and is
            // stripped as well.
            html = WebUtility.HtmlDecode(html);

            try
            {
                var result = CombinedRegex.Replace(html, string.Empty);
                result = WhiteSpaceRegex.Replace(result, string.Empty);

                return result;
            }
            catch (RegexMatchTimeoutException)
            {
                // This should never happen, but clean up something that appeared on logs.
                // Thus just trimming the result.
                return html.Trim();
            }
        }
    }
}
