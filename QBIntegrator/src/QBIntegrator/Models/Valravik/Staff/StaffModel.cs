/*
 * Extends StaffBasic with active and logged-in flags, email, full name and initials.
 */
using QBIntegrator.Models.Enums;

namespace QBIntegrator.Models.Valravik.Staff
{
    public class StaffModel : StaffBasic
    {
        public bool Active { get; set; }
        public bool LoggedIn { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string Initials { get; set; }
    }
}
