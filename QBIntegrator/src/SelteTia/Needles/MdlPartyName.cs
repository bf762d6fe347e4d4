/*
 * Pairs one party's name details with that party's external links.
 */
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlPartyName
    {
        public MdlParty? PartyName { get; set; }
        public List<MdlNameExternalLink>? NameExternalLink { get; set; }
    }
}
