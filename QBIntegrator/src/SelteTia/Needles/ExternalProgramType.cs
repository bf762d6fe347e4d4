/*
 * Numbers start at 1, matching the QuickBooks members of ExtLinkProgramType.
 */
namespace SelteTia.Needles
{
    public enum ExternalProgramType
    {
        QuickBooksDesktop = 1,
        QuickBooksOnline = 2
    }
}
