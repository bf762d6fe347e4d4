/*
 * Name record with a Guid id, contact fields and a list of external links, each pairing an ext id
 * with a company; ExpenseResponeModel uses it three times.
 */
using System;
using System.Collections.Generic;

namespace QBIntegrator.Models.Valravik.CaseExpenses
{
    public class ExpenseNameResponseModel
    {
        public Guid Id { get; set; }
        public string FullName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string FirstEmail { get; set; }
        public List<ExpenseExtLinkResponseModel> ExtLinks { get; set; }
    }
}
