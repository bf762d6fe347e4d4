using System;

namespace QBIntegrator.Models.Valravik.Names
{
    /// <summary>
    /// A name with the details QuickBooks customers and vendors are made from.
    /// </summary>
    public class NameBasicViewModel : IdBaseModel
    {
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public bool IsPerson { get; set; }
        public int ReferenceID { get; set; }
        public NamePrefixVm Prefix { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string FirstPhone { get; set; }
        public string FirstEmail { get; set; }
        public string FederalId { get; set; }
    }

    /// <summary>
    /// Name prefix (salutation) such as "Mr.".
    /// </summary>
    public class NamePrefixVm
    {
        public string Title { get; set; }
    }
}
