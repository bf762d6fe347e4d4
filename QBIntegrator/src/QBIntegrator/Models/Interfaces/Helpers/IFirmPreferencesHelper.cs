/*
 * Contract with two parameterless reads, and both of them return a FirmPreferencesPayload.
 */
using QBIntegrator.Models.Valravik.FirmPreferences;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface IFirmPreferencesHelper
    {
        FirmPreferencesPayload GetFirmPreferences();
        FirmPreferencesPayload GetFirmPreferencesTime();
    }
}
