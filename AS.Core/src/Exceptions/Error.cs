/*
 * Base for typed errors that pair with a matching PublishableException type, both named as generic
 * arguments so the static factories can build the concrete error and ToException can convert to
 * its exception. Each instance gets a fresh ErrorId, and AsHttpResponse turns the error into a
 * JSON HTTP response using the subclass's status code.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace AS.Core.Exceptions
{
    [Serializable]
    public abstract class Error<TError, TException> : IError
        where TError : Error<TError, TException>, new()
        where TException : PublishableException<TError, TException>, new()
    {
        /// <summary>
        /// Null properties are left out of the JSON, and reference loops are written out rather
        /// than detected.
        /// </summary>
        protected static readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings
            {ReferenceLoopHandling = ReferenceLoopHandling.Serialize, NullValueHandling = NullValueHandling.Ignore};

        public virtual string DisplayMessage { get; protected set; } = "An error has occured";

        protected Error()
        {
            // The N format gives 32 hex digits with no hyphens; one FromMessage overload can
            // replace it with a caller-supplied id.
            ErrorId = Guid.NewGuid().ToString("N");
        }

        public abstract HttpStatusCode StatusCode { get; }

        public virtual string ErrorTitle => "Error";

        internal virtual Exception Exception { get; set; }

        protected internal virtual object Details { get; protected set; }

        public string ErrorId { get; set; }


        public static TError FromMessage(string message)
        {
            return new TError {DisplayMessage = message};
        }

        public static TError FromMessage(string message, Exception innerException, string errorId = null)
        {
            var err = new TError {DisplayMessage = message, Exception = innerException};
            if (errorId != null)
                err.ErrorId = errorId;
            return err;
        }

        public static TError FromMessage(string message, string details, Exception innerException)
        {
            return new TError {DisplayMessage = message, Exception = innerException, Details = details};
        }

        public static TError FromMessage(string message, string details)
        {
            return new TError {DisplayMessage = message, Details = details};
        }

        /// <summary>
        /// Details holds the stack trace and the innermost exception found by GetBaseException,
        /// which is ex itself when it has no inner exception.
        /// </summary>
        protected internal static TError FromException(TException ex)
        {
            return new TError
            {
                DisplayMessage = ex.Message,
                Details = new {ex.StackTrace, Inner = ex.GetBaseException()},
                Exception = ex
            };
        }

        public virtual IDictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                {nameof(DisplayMessage), DisplayMessage},
                {nameof(Details), Details},
                {nameof(ErrorId), ErrorId},
                {nameof(Exception), Exception}
            };
        }

        public TException ToException()
        {
            // The cast holds because the constraint makes every concrete subclass its own TError.
            return PublishableException<TError, TException>.FromError((TError) this);
        }

        public virtual HttpResponseMessage AsHttpResponse(HttpStatusCode? httpStatusCode = null, Dictionary<string, object> loggedException = null)
        {
            // Stored on the instance before serializing so the logged data appears in the body,
            // and it stays set afterwards. Json.NET writes public properties by default, so the
            // non-public Exception and Details are left out of that body.
            LoggedException = loggedException;
            return new HttpResponseMessage(httpStatusCode ?? StatusCode)
            {
                Content = new StringContent(JsonConvert.SerializeObject(this, Formatting.None, _serializerSettings), Encoding.UTF8, "application/json")
            };
        }

        public Dictionary<string, object> LoggedException { get; set; }
    }
}
