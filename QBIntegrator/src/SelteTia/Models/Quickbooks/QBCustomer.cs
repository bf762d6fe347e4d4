/*
 * Customer record that adds a billing address and a case number string to the name fields of
 * QBNameBase.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using SelteTia.Needles;
using Newtonsoft.Json;

namespace SelteTia.Models.Quickbooks
{
    public class QBCustomer : QBNameBase
    { 

        public QBAddress BillingAddress { get; set; }

        public string CaseNumber { get; set; }
    
    }
}
