/*
 * Carries a token, firm, integration and mobile number for a two-factor contact request.
 */
namespace SelteTia.Needles
{
    public class MdlTwoFactorContactRq
    {
        public string? Token { get; set; }
        public string? FirmId { get; set; }
        public string? Mobile { get; set; }
        public string? IntegrationId { get; set; }
    }
}
