/*
 * Request body listing accounts, each with its staff person, company and typed account codes.
 */
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.Accounts
{
    public class MdlAccountCode
    {
        public string Code { get; set; }
        public string Type { get; set; }
    }
    public class MdlAccount
    {
        public string Id { get; set; }
        public string StaffPerson { get; set; }
        public string CompanyId { get; set; }
        public List<MdlAccountCode> AccountCodes { get; set; }
    }
    public class MdlExportAccountRq
    {
        /// <summary>
        /// Starts as an empty list, so accounts can be added without a null check.
        /// </summary>
        public List<MdlAccount> Accounts { get; set; } = new List<MdlAccount>();
    }
}
