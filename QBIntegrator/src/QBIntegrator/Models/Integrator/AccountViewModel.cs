/*
 * Account data holder; FullName and AccountType default to empty strings, while ListID stays null
 * until set.
 */
using QBIntegrator.ClientHelpers.QuickBooks;

namespace QBIntegrator.Models.Integrator
{
    public class AccountViewModel
    {
        public string FullName { get; set; } = string.Empty;
        public string ListID { get; set; }
        public string AccountType { get; set; } = string.Empty;
    }
}
