/*
 * Enables an integration on the API by sending a PUT to its Enable endpoint. The id comes from the
 * QBIntegrationId app setting or, when that setting is blank, from a built-in default.
 */
using System;
using System.Configuration;
using QBIntegrator.ClientHelpers.ApiService;
using QBIntegrator.Models.Interfaces.Helpers;
using SelteTia.Logging;

namespace QBIntegrator.Needles.Helpers
{
    public class IntegrationHelper : IIntegrationHelper
    {
        /// <summary>
        /// Fallback id, used only when the QBIntegrationId setting is missing or whitespace.
        /// </summary>
        private static readonly Guid DefaultQBIntegrationId = new Guid("7ED7ADBC-113A-EA11-A1CC-0003FF4F1D02");
        private readonly IGlobalLogger _globalLogger;
        private readonly IValravikAPIService _valravikAPIService;

        public IntegrationHelper(IValravikAPIService valravikAPIService, IGlobalLogger globalLogger)
        {
            _valravikAPIService = valravikAPIService;
            _globalLogger = globalLogger;
        }

        public void EnableIntegration()
        {
            _globalLogger.Debug("Enabling integration...", null);
            var integrationId = ConfigurationManager.AppSettings["QBIntegrationId"];
            if (string.IsNullOrWhiteSpace(integrationId))
            {
                _globalLogger.Debug("QBIntegrationId is not set in app settings, using default.", null);
                integrationId = DefaultQBIntegrationId.ToString();
            }
            var url = $"/Integrations/{integrationId}/Enable";
            // Passes null as the content; nothing returned by this call is checked here.
            _valravikAPIService.PutDataToApi<object>(url, null);
        }
    }
}
