using QBIntegrator.Configuration;

namespace SelteTia.Configuration
{
    /// <summary>
    /// Application settings, combining JSON file settings with QuickBooks settings.
    /// </summary>
    public interface IAppConfiguration : IJsonFileSettings, IQuickBooksConfiguration
    {
        string GetApplicationId();
        string GetApplicationName();
        string GetApplicationVersionShort();
        string GetApplicationVersionLong();
        /// <summary>
        /// Stores host and scheme separately; GetValravikAPI reads the result back.
        /// </summary>
        void SetValravikAPI(string host, bool isHttps);
        string GetValravikAPI();
        string GetEnvironment();
    }
}
