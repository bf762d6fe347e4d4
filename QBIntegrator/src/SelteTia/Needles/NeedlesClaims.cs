/*
 * Keeps the claim-type key strings in one place; StaffId, StaffCode and StaffRoles map to "Sid",
 * "unique_name" and "role". The fields are static but not readonly, so reassigning one changes it
 * for every reader.
 */
namespace SelteTia.Needles
{
    public static class NeedlesClaims
    {
        public static string FirmId = "FirmId";
        public static string StaffId = "Sid";
        public static string StaffCode = "unique_name";
        public static string StaffRoles = "role";
        public static string IntegrationId = "IntegrationId";
        public static string TimeZone = "TimeZone";
        public static string Token = "Token";
        public static string Modules = "Modules";
        public static string StaffEmail = "Email";
        public static string StaffNickname = "Nickname";
        public static string StaffFullName = "FullName";

    }
}
