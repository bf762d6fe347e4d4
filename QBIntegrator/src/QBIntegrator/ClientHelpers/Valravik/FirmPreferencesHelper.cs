/*
 * Fetches firm preference payloads from two endpoints. Both methods always return an instance:
 * when the API yields null, for example on a 404, the caller receives a freshly constructed
 * payload instead.
 */
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.FirmPreferences;

namespace QBIntegrator.ClientHelpers.Valravik
{
    public class FirmPreferencesHelper : IFirmPreferencesHelper
    {
        #region Declaration
        private readonly IValravikAPIService _tenantApiHelper;

        // ReSharper disable InconsistentNaming
        private const string GetFirmPreferencesUrl = "me/firmPreferences";
        private const string GetFirmPreferencesTimeUrl = "firmPreferences/time";
        #endregion

        #region Constructor
        public FirmPreferencesHelper(IValravikAPIService tenantApiHelper)
        {
            _tenantApiHelper = tenantApiHelper;
        }
        #endregion

        #region Public Methods

        public FirmPreferencesPayload GetFirmPreferences()
        {
            // Fallback value that is returned if the API call gives null.
            var firmPreferences = new FirmPreferencesPayload();

            var firmPreferencesDo = _tenantApiHelper.GetDataFromAPI<FirmPreferencesPayload>(GetFirmPreferencesUrl);

            if (firmPreferencesDo != null)
            {
                firmPreferences = firmPreferencesDo;
            }

            return firmPreferences;
        }

        public FirmPreferencesPayload GetFirmPreferencesTime()
        {
            var firmPreferences = new FirmPreferencesPayload();

            // Same null fallback as GetFirmPreferences, but read from the time-specific endpoint.
            var firmPreferencesDo = _tenantApiHelper.GetDataFromAPI<FirmPreferencesPayload>(GetFirmPreferencesTimeUrl);

            if (firmPreferencesDo != null)
            {
                firmPreferences = firmPreferencesDo;
            }

            return firmPreferences;
        }
        #endregion
    }
}
