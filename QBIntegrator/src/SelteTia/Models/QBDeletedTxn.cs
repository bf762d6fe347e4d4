/*
 * Describes one deleted QuickBooks transaction, typed by the QBFC15 ENTxnDelType enum, with
 * nullable creation and deletion times.
 */
using Interop.QBFC15;
using System;

namespace SelteTia.Models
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
