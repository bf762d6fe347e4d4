/*
 * Staff record with a staff code on top of the inherited Guid Id.
 */
using QBIntegrator.Models.Enums;

namespace QBIntegrator.Models.Valravik.Staff
{
    public class StaffBasic : IdBaseModel
    {
        public string StaffCode { get; set; }
    }
}
