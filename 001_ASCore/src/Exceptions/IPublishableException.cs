namespace AS.Core.Exceptions;

/// <summary>
/// An exception that can produce a typed error object.
/// </summary>
public interface IPublishableException<out TError> : IPublishableException
{
    TError ToError();
}
