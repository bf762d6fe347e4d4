/*
 * Declares a single parameterless read that returns a FirmPreferencesPayload.
 */
using QBIntegrator.Configuration;
using QBIntegrator.Needles.Helpers;

namespace QBIntegrator.Needles.Interfaces
{
    public interface IFirmPreferencesHelper
    {
        FirmPreferencesPayload GetFirmPreferencesTime();
    }
}
