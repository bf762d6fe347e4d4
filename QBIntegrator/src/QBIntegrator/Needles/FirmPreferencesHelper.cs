/*
 * Loads the firm's time preferences from the tenant API through IRequestClientHelper, falling back
 * to an empty FirmPreferencesPayload.
 */
using QBIntegrator.Needles.Helpers;
using QBIntegrator.Needles.Interfaces;
using QBIntegrator.Models;
using SelteTia;
using System;

namespace QBIntegrator.Needles
{
    public class FirmPreferencesHelper : IFirmPreferencesHelper
    {

        private readonly IRequestClientHelper _tenantApiHelper;

        /// <summary>
        /// Relative path handed to GetDataFromApi, which adds the access token.
        /// </summary>
        private readonly string GetFirmPreferencesTimeUrl = "firmPreferences/time";

        public FirmPreferencesHelper(
            IRequestClientHelper tenantApiHelper)
        {
            _tenantApiHelper = tenantApiHelper;
        }

        public FirmPreferencesPayload GetFirmPreferencesTime()
        {
            // Returned unchanged when the API gives null or the call throws, so its lists and
            // nested members are then null.
            var firmPreferencesTime = new FirmPreferencesPayload();
            try
            {
                var response = _tenantApiHelper.GetDataFromApi<FirmPreferencesPayload>(GetFirmPreferencesTimeUrl);

                if (response != null)

                    firmPreferencesTime = response;

            }
            catch (Exception ex)

            {
                // A non-success status also ends up here, because GetDataFromApi throws on it; the
                // error is logged before being passed to the common handler.
                Common.ApplicationLog(ex.Message, ex.StackTrace, "System Error");
                Common.ExceptionHandler(ex);
            }

            return firmPreferencesTime;
        }
    }
}
