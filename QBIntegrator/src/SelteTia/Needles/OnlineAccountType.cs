/*
 * Classifies an online account as personal, business or other.
 */
namespace SelteTia.Needles
{
    public enum OnlineAccountType
    {
        Personal,
        Business,
        Other
    }
}
