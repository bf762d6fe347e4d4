/*
 * Contract for loading the firm's time preferences as a FirmPreferencesPayload.
 */
using QBIntegrator.Needles;

namespace QBIntegrator.Needles.Interfaces
{
    public interface IFirmPreferencesHelper
    {
        FirmPreferencesPayload GetFirmPreferencesTime();
    }
}
