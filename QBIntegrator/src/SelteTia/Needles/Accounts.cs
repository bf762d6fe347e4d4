/*
 * Serializes the account export request to JSON and posts it to the accounts endpoint with the
 * stored API user's access token, returning true only on HTTP 200.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SelteTia.Needles
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// Accounts API
    /// </summary>
    public class Accounts
    {
        public bool ExportAccounts(MdlExportAccountRq lstAccounts)
        {
            bool isSuccess = false;
            try
            {
                var url = "/Quickbooks/accounts";
                var dict = JsonConvert.SerializeObject(lstAccounts);
                var jsonToSend = dict;
                var responseUpload = NeedleRestAPI.Post(url, Common.NeedleApiUser.AccessToken, jsonToSend);
                // Any other status, including other 2xx codes such as 201 or 204, counts as
                // failure: the status and body are logged and false is returned.
                if (responseUpload.StatusCode == HttpStatusCode.OK)
                {
                    isSuccess = true;
                }
                else
                {
                    Common.Log.Error(responseUpload.StatusMessage + " " + responseUpload.Content);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return isSuccess;
        }
    }
}
