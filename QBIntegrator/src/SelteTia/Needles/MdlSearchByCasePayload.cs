/*
 * Groups a case with the names of the parties attached to it.
 */
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlSearchByCasePayload
    {
        public MdlCaseBasic? CaseBasic   {get; set;}
        public List<MdlPartyName>? PartyNames  {get; set;}
    }
}
