/*
 * Deleted transaction record holding its ENTxnDelType from the QBFC15 interop, the transaction id,
 * a reference number, and nullable creation and deletion times.
 */
using Interop.QBFC15;
using QBIntegrator.ClientHelpers.QuickBooks;
using QBIntegrator.Extensions;
using System;
using Newtonsoft.Json;

namespace SelteTia.Models.Quickbooks
{
    public class QBDeletedTxn
    {
        public ENTxnDelType TxnType { get; set; }
        public string TxnId { get; set; }
        public string RefNumber { get; set; }
        public DateTime? TimeCreated { get; set; }
        public DateTime? TimeDeleted { get; set; }
  
    }
}
