/*
 * Carries a token, firm, integration, one-time code and an Otp30 flag for two-factor verification.
 */
namespace SelteTia.Needles
{
    public class MdlTwoFactorVerificationRq
    {
       public string? Token { get; set; }
        public string? FirmId { get; set; }
        public string? Otp { get; set; }
        public bool  Otp30  { get; set; }
        public string? IntegrationId { get; set; }
    }
}
