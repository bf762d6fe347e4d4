/*
 * The exception side of GenericError, supplying the constructors the base needs and a factory that
 * wraps a given error.
 */
using System;
using System.Runtime.Serialization;

namespace AS.Core.Exceptions
{
    [Serializable]
    public class GenericException : PublishableException<GenericError, GenericException>
    {
        /// <summary>
        /// The null argument binds to the GenericError constructor, as C# prefers the overload
        /// needing no default arguments.
        /// </summary>
        public GenericException() : this(null)
        {
        }

        public GenericException(GenericError error) : base(error)
        {
        }

        public GenericException(string message, GenericError error = null) : base(message, error)
        {
        }

        /// <summary>
        /// Used when the exception is rebuilt from serialized data.
        /// </summary>
        public GenericException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public GenericException(string message, Exception innerException, GenericError error = null) : base(message,
            innerException, error)
        {
        }

        protected override GenericException CreateWithError(GenericError error)
        {
            return new GenericException(error);
        }
    }
}
