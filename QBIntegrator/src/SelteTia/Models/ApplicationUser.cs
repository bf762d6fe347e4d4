/*
 * Mutable IApplicationUser whose SetApplicationUser copies all five identity fields from another
 * user, overwriting each current value, and throws NullReferenceException when given null.
 */
using SelteTia.Models;

namespace SelteTia.Models
{
    public class ApplicationUser : IApplicationUser
    {
        public string UserId { get; set; }
        public string FirmId { get;  set; }
        public string FirstName { get; set; }
        public string UserName { get;  set; }
        public string CompanyId { get; set; }

        public void SetApplicationUser(IApplicationUser user)
        {
            this.UserId = user.UserId;
            this.FirmId = user.FirmId;
            this.FirstName = user.FirstName;
            this.UserName = user.UserName;
            this.CompanyId = user.CompanyId;
        }
    }
}
