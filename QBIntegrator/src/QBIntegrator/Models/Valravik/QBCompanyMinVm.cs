/*
 * Minimal company record: a Guid id and company name and realm id strings.
 */
using System;

namespace QBIntegrator.Models.Valravik
{
    public class QBCompanyMinVm
    {
        public Guid Id { get; set; }
        public string CompanyName { get; set; }
        public string RealmId { get; set; }
    }
}
