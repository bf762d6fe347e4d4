/*
 * Carries a token, firm, integration and one fragment for a two-factor step.
 */
namespace SelteTia.Needles
{
    public class MdlTwoFactorRq
    {
        public string? Token { get; set; }
        public string? FirmId { get; set; }
        public string? Fragment { get; set; }
        public string? IntegrationId { get; set; }
    }
}
