/*
 * Contract that looks up case party details for a whole batch of case numbers in one call.
 */
using QBIntegrator.Models.Valravik.Case;
using System.Collections.Generic;

namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface IDirectoryHelper
    {
        List<CasePartyResponseModel> GetCaseDetailsByCaseNumbers(List<string> caseNumbers);
    }
}
