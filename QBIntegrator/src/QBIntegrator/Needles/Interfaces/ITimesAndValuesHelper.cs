/*
 * Declares a paged, filtered read of times-and-values rows.
 */
using QBIntegrator.Configuration;
using System.Collections.Generic;
using QBIntegrator.Needles;
using QBIntegrator.Needles.Models;
using System.Net.Http;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using Microsoft.Identity.Client;
using System.Net.Http.Headers;
using QBIntegrator.Needles.Helpers;

namespace QBIntegrator.Needles.Interfaces
{
    public interface ITimesAndValuesHelper
    {
        /// <summary>
        /// Returns one page of rows for pageIndex and also hands back the page count through the
        /// out parameter totalPages, which C# requires to be set on every normal return.
        /// </summary>
        List<TimesAndValuesVM> GetTimesAndValues(int pageIndex, out int totalPages, TimesAndValuesFilter timesAndValuesFilter);
    }
}
