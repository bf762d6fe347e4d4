
/*
 * Links one value to an object in an external program. It records the link type, the external
 * program's type and id, the external object and transaction line ids, an edit sequence key, the
 * sync status and the staff member.
 */
namespace SelteTia.Needles
{
    public class MdlValueExternalLink
    {
        public string? Id { get; set; }

        public ValueLinkType LinkType { get; set; }

        public string? EditSequenceKey { get; set; }

        public string? ValuePayment { get; set; }

        public string? TxnLineId { get; set; }

        public string? ExternalObjectId { get; set; }

        public ExternalProgramType ExtProgramType { get; set; }

        public string? ExtProgramId { get; set; }

        public SyncStatus SyncStatus { get; set; }

        public string? Staff { get; set; }
    }
}
