using QBIntegrator.Models.Enums;
using System;

namespace QBIntegrator.Models.Valravik.Names
{
    /// <summary>
    /// Link of a name to a QuickBooks customer or vendor (ExtLinkId is its ListID).
    /// </summary>
    public class NameExtLinkVm : IdBaseModel
    {
        public NameMinVm Name { get; set; }
        public string ExtLinkId { get; set; }
        public ExtLinkType LinkType { get; set; }
        public QBCompanyInfoVm CompanyInfo { get; set; }
    }
}
