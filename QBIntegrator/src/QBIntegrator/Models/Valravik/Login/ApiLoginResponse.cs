using Newtonsoft.Json;
using SelteTia.Needles;

namespace QBIntegrator.Models.Valravik.Login
{
    /// <summary>
    /// Reply of the sign-in proxy: where the firm's web service is, and the tokens.
    /// </summary>
    public class ApiLoginResponse
    {
        public ApiLoginMetadata Metadata { get; set; }
        public LogInResult Result { get; set; }
    }

    public class ApiLoginMetadata
    {
        public int Status { get; set; }
        public string Message { get; set; }
        [JsonProperty("ip_address")]
        public string IpAddress { get; set; }
        public int Port { get; set; }
        [JsonProperty("is_https")]
        public bool IsHttps { get; set; }
        public string WebServiceVersion { get; set; }
        public string FirmId { get; set; }
    }

    /// <summary>
    /// Tokens of a sign-in or refresh, or the second factor the sign-in still asks for.
    /// </summary>
    public class LogInResult
    {
        public MdlSigninRequest SigninRequest { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
