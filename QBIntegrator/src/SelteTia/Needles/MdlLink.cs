/*
 * Link records that tie a name to an external record, with QBLinkType saying which kind; the two
 * post classes wrap link lists as request bodies for new and updated links.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelteTia.Needles
{
    /// <summary>
    /// The numbers are explicit, and ValravikApiNameTransaction.GetNameLink sends 1 for customers
    /// and 2 otherwise, so changing them would change what is requested.
    /// </summary>
    public enum QBLinkType
    {
        None = 0,
        QBCustomer = 1,
        QBVendor = 2,
        QBEmployee = 3,
        QBDepartment = 4
    }

    public class MdlNameExternalLink
    {
        public string Id { get; set; }
        // Immutable after creation. To change the type of a link, you must delete this link and create a new one
        public QBLinkType LinkType { get; set; }

        public string EditSequenceKey { get; set; }

        public int SyncOption { get; set; }
        public string NameId { get; set; }
        /// <summary>
        /// A loose key-value map, not an MdlName, so its fields are read by key.
        /// </summary>
        public Dictionary<string, object> Name { get; set; }

        public string LinkedEntityId { get; set; }

        // The list id from quickbooks
        public string ExternalObjectId { get; set; }

        public int ExtProgramType { get; set; }

        public string ExtProgramId { get; set; }
        public int SyncStatus { get; set; }

        public DateTime? DateCreated { get;  set; }

        public DateTime? DateModified { get;  set; }

        public DateTime? DateCreatedUtc { get; set; }

        public DateTime? DateModifiedUtc { get; set; }
    }

    public class MdlPostNewNameLink
    {
        /// <summary>
        /// The lower-case name is the JSON key as serialized.
        /// </summary>
        public List<MdlNameExternalLink> nameExternalLinks { get; set; }

    }

    public class MdlPostUpdateNameLink
    {

        public List<MdlNameExternalLink> ItemsToAddUpdate { get; set; }
    }
}
