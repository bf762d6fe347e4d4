/*
 * The exception paired with UnauthorizedError; only the parameterless constructor is public, so
 * code outside subclasses can call only that one directly.
 */
using System;
using System.Runtime.Serialization;

namespace AS.Core.Exceptions
{
    [Serializable]
    public class UnauthorizedException : PublishableException<UnauthorizedError, UnauthorizedException>
    {
        /// <summary>
        /// This null binds to the error constructor, which needs no default arguments.
        /// </summary>
        public UnauthorizedException() : this(null)
        {
        }

        protected UnauthorizedException(UnauthorizedError error) : base(error)
        {
        }

        protected UnauthorizedException(string message, UnauthorizedError error = null) : base(message, error)
        {
        }

        protected UnauthorizedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected UnauthorizedException(string message, Exception innerException, UnauthorizedError error = null) :
            base(message, innerException, error)
        {
        }

        /// <summary>
        /// The protected constructors are reachable here, so this factory lets the base create an
        /// instance around a given error.
        /// </summary>
        protected override UnauthorizedException CreateWithError(UnauthorizedError error)
        {
            return new UnauthorizedException(error);
        }
    }
}
