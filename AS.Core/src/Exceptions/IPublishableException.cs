namespace AS.Core.Exceptions;

/// <summary>
/// An exception that can produce a typed error object.
/// </summary>
public interface IPublishableException<out TError> : IPublishableException
{
    TError ToError();
}

/// <summary>
/// Marks an exception that can be published as an error, whatever its error type.
/// </summary>
public interface IPublishableException
{
}
