/*
 * Has the same names and values, 0 to 2, as ExtLinkSyncStatus.
 */
namespace SelteTia.Needles
{
    public enum SyncStatus
    {
        Active = 0,
        Delinked = 1,
        Deleted = 2
    }
}
