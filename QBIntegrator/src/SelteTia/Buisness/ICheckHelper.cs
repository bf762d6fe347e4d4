/*
 * Declares the single entry point for the check sync from QuickBooks to Valravik.
 */
namespace SelteTia.Buisness
{
    public interface ICheckHelper
    {
        void SyncChecksFromQBToValravik();
    }
}
