/*
 * A concrete error reported with status 500 Internal Server Error and title Error.
 */
using System.Net;

namespace AS.Core.Exceptions
{
    public class GenericError : Error<GenericError, GenericException>
    {

        public override HttpStatusCode StatusCode => HttpStatusCode.InternalServerError;

        public override string ErrorTitle => "Error";
    }
}
