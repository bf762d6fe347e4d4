/*
 * Minimal staff record: a Guid id and a staff code string.
 */
using System;

namespace QBIntegrator.Models.Integrator
{
    public class StaffBasicViewModel
    {
        public Guid Id { get; set; }
        public string StaffCode { get; set; }
    }
}
