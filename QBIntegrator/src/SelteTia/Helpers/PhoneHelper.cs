using SelteTia.Needles;
using System.Collections.Generic;
using System.Linq;

namespace SelteTia.Helpers
{
    /// <summary>
    /// Picks numbers from a name's phone list by their title and sort order.
    /// </summary>
    public static class PhoneHelper
    {
        public static string GetFaxNumber(List<MdlPhone> phones)
        {
            return Titled(phones, "fax").FirstOrDefault()?.Number;
        }

        public static string GetMobileNumber(List<MdlPhone> phones)
        {
            return Titled(phones, "mobile").Concat(Titled(phones, "cell")).FirstOrDefault()?.Number;
        }

        /// <summary>
        /// A person's first number is the mobile one when there is one; otherwise, and for
        /// companies, the first phone that is not a fax.
        /// </summary>
        public static string GetFirstNumber(bool IsPerson, List<MdlPhone> phones)
        {
            return (IsPerson ? GetMobileNumber(phones) : null) ?? Voice(phones).FirstOrDefault()?.Number;
        }

        public static string GetSecondNumber(bool IsPerson, List<MdlPhone> phones)
        {
            var first = GetFirstNumber(IsPerson, phones);
            return Voice(phones).Select(p => p.Number).FirstOrDefault(n => n != first);
        }

        private static IEnumerable<MdlPhone> Voice(List<MdlPhone> phones)
        {
            return (phones ?? new List<MdlPhone>()).Where(p => (p.Title ?? "").ToLower() != "fax").OrderBy(p => p.SortOrder);
        }

        private static IEnumerable<MdlPhone> Titled(List<MdlPhone> phones, string title)
        {
            return (phones ?? new List<MdlPhone>()).Where(p => (p.Title ?? "").ToLower() == title).OrderBy(p => p.SortOrder);
        }
    }
}
