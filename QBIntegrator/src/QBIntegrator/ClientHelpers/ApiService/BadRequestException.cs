using System;

namespace QBIntegrator.ClientHelpers.ApiService
{
    /// <summary>
    /// A 400 from the API, with the server's message. Mono's System.IdentityModel has no
    /// BadRequestException, so the one the service throws stands here.
    /// </summary>
    public class BadRequestException : Exception
    {
        public BadRequestException(string message) : base(message)
        {
        }
    }
}
