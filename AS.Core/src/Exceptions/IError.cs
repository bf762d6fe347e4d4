/*
 * Describes an API error with display text, id, title, status code and logged exception details,
 * and can turn it into an HTTP response or a dictionary.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace AS.Core.Exceptions;

[JsonObject(MemberSerialization.OptOut)]
public interface IError
{
    string DisplayMessage { get; }

    string ErrorId { get; set; }

    string ErrorTitle { get; }

    /// <summary>
    /// Excluded from JSON serialization, although other members are serialized by default.
    /// </summary>
    [JsonIgnore]
    HttpStatusCode StatusCode { get; }

    Dictionary<string, object>? LoggedException { get; set; }

    HttpResponseMessage AsHttpResponse(HttpStatusCode? httpStatusCode = null, Dictionary<string, object>? loggedException = null);

    IDictionary<string, object?> ToDictionary();
}
