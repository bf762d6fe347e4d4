/*
 * Extends QBCompanyMinVm with a name, an integration type and an active flag.
 */
using QBIntegrator.Models.Enums;

namespace QBIntegrator.Models.Valravik
{
    public class QBCompanyInfoVm : QBCompanyMinVm
    {
        public string Name { get; set; }
        public ExtLinkProgramType Type { get; set; }
        public bool Active { get; set; }
    }
}
