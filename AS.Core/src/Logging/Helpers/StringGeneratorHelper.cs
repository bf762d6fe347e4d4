using System;
using System.Linq;

namespace AS.Core.Logging.Helpers
{
    /// <summary>
    /// Builds short random codes meant to be read and typed by people.
    /// </summary>
    class StringGeneratorHelper
    {
        public static string GenerateHumanReadableUniqueString(int length)
        {
            // Upper case only, because case insensitive is annoying as hell
            const string chars = "ABCDEFGHJKMNPQRSTUVWXYZ23456789";
            // A new Random each call; calls made very close together can produce the same sequence
            // on some runtimes.
            var random = new Random();
            return new string(Enumerable.Repeat(chars, length).Select(s => s[random.Next(s.Length)]).ToArray());
        }
    }
}
