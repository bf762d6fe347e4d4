/*
 * Base for exceptions that carry a typed error object and can be built from one or converted back
 * into one. The self-referencing generic constraints let the static FromError create the concrete
 * exception type and let ToError fall back to building an error from that exception.
 */
using System;

namespace AS.Core.Exceptions
{
    public abstract class PublishableException<TError, TException> : Exception,
        IPublishableException<TError>
        where TError : Error<TError, TException>, new()
        where TException : PublishableException<TError, TException>, new()
    {
        protected abstract TException CreateWithError(TError error);

        protected virtual TError Error
        {
            get; set;
        }

        /// <summary>
        /// With no error both the message and the inner exception are null, so the base Exception
        /// supplies its default message.
        /// </summary>
        protected PublishableException(TError error = null) : base(error?.DisplayMessage, error?.Exception)
        {
            Error = error;
        }

        protected PublishableException(string message, TError error = null) : base(message, error?.Exception)
        {
            Error = error;
        }

        protected PublishableException(string message, Exception innerException, TError error = null) : base(message, innerException)
        {
            Error = error;
        }

        protected PublishableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public static TException FromError(TError error)
        {
            // An instance made by the parameterless constructor serves only as a factory; the
            // exception returned is the one CreateWithError builds.
            return new TException().CreateWithError(error);
        }

        public virtual TError ToError()
        {
            // Exceptions created without an error, including deserialized ones, derive one on
            // demand, and the result is not stored back.
            return Error ?? Error<TError, TException>.FromException((TException) this);
        }
    }
}
