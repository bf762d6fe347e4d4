/*
 * Contract for a user's ids and names, all of them settable, plus SetApplicationUser, which takes
 * another IApplicationUser.
 */
namespace SelteTia.Models
{
    public interface IApplicationUser
    {
        string UserId { get; set; }
        string FirmId { get; set; }
        string FirstName { get; set; }
        string UserName { get; set; }
        string CompanyId { get; set; }

        void SetApplicationUser(IApplicationUser user);
    }
}
