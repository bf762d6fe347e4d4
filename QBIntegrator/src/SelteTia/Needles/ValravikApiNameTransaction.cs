/*
 * Name-link calls on the REST service. Each method builds a relative URL and, where needed, a JSON
 * body, then hands them to NeedleRestAPI with the access token from Common.NeedleApiUser. The raw
 * response is returned unchecked.
 */
using Newtonsoft.Json;
using SelteTia.UserInterface;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;

namespace SelteTia.Needles
{
    public interface IValravikApiNameTransaction
    {
        NeedleAPIResponse GetNameLink(string listId, bool isCustomer);

        NeedleAPIResponse UpdateName(MdlNameUpdate updateName, string ListId, string qbCompanyName);

        NeedleAPIResponse UnlinkName(string nameLinkId);
    }

    public class ValravikApiNameTransaction : IValravikApiNameTransaction
    {
        public NeedleAPIResponse GetNameLink(string listId, bool isCustomer)
        {
            // linkType is 1 for a customer and 2 otherwise, matching QBLinkType.QBCustomer and
            // QBVendor.
            return NeedleRestAPI.Get($"/Quickbooks/namelinks?ExternalObjectId={listId}&linkType={(isCustomer ? 1: 2)}", Common.NeedleApiUser.AccessToken);
        }

        public NeedleAPIResponse UpdateName(MdlNameUpdate updateName, string ListId, string qbCompanyName)
        {
            // Encoding keeps the company name from breaking the query string: "Smith & Co" becomes
            // "Smith+%26+Co".
            var qb = HttpUtility.UrlEncode(qbCompanyName);
            var url = $"/Quickbooks/Integrator/Name/{ListId}?ExtProgramId={qb}";

            var jsonRequest = JsonConvert.SerializeObject(updateName);

            return NeedleRestAPI.Put(url, Common.NeedleApiUser.AccessToken, jsonRequest);
        }

        public NeedleAPIResponse UnlinkName(string nameLinkId)
        {
            var url = $"/accounting/nameextlinks";

            // The single id is still sent as a JSON array, e.g. ["abc"].
            var idList = new List<string>() { nameLinkId };

            var jsonBody = JsonConvert.SerializeObject(idList);

            var response = NeedleRestAPI.Delete(url, Common.NeedleApiUser.AccessToken, jsonBody);

            return response;
        }
    }
}
