/*
 * Groups a party's basic details with that party's list of external links.
 */
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlSearchByNamePayload
    {
        public MdlParty? NameBasicWithProvider { get; set; }
        public List<MdlNameExternalLink>? NameExternalLinks { get; set; }
    }
}
