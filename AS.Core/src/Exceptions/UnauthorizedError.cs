/*
 * An error sent as 401 Unauthorized whose display text always reads Unauthorized, since the getter
 * override returns that regardless of any message set.
 */
using System;
using System.Net;

namespace AS.Core.Exceptions
{
    [Serializable]
    public class UnauthorizedError : Error<UnauthorizedError, UnauthorizedException>
    {
        public override HttpStatusCode StatusCode => HttpStatusCode.Unauthorized;

        public override string ErrorTitle => "Unauthorized";

        public override string DisplayMessage => "Unauthorized";
    }
}
