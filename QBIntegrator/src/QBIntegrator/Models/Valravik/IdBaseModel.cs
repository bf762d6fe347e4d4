/*
 * Base class that gives derived models a single Guid Id property.
 */
using System;

namespace QBIntegrator.Models.Valravik
{
    public class IdBaseModel
    {
        public Guid Id { get; set; }
    }
}
