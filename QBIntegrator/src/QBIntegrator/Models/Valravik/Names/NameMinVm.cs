using System;

namespace QBIntegrator.Models.Valravik.Names
{
    /// <summary>
    /// Name reference with the contact details shown beside it.
    /// </summary>
    public class NameMinVm : IdBaseModel
    {
        public string FullName { get; set; }
        public string Address { get; set; }
        public string FirstEmail { get; set; }
        public string Phone { get; set; }
    }

    /// <summary>
    /// A case party: Id is the party, NameId the name behind it.
    /// </summary>
    public class PartyNameMinVm : NameMinVm
    {
        public Guid NameId { get; set; }
    }
}
