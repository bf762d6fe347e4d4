namespace SelteTia.Needles
{
    public class O365LoginDetailsResponse
    {
        public string ClientId { get; set; }
    }
    public class O365TokenRequest
    {
        public string CompanyId { get; set; }
        public string IntegrationId { get; set; }
        public string O365Token { get; set; }


    }
    /// <summary>
    /// Lower-case property names match the JSON keys the sign-in endpoint returns.
    /// </summary>
    public class O365LoginResponse
    {
        public TokenContainer result { get; set; }
        public TenantServerDetails metadata { get; set; }
    }
    public class TokenContainer
    {
        public string AccessToken { get; set; }

    }
    public class ValravikTokenContainer
    {
        public string ValravikToken { get; set; }
    }
    public class TenantServerDetails
    {
        public string ip_address { get; set; }
        public bool is_https { get; set; }
        public int port { get; set; }
    }
}
