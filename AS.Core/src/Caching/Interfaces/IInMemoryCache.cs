/*
 * Extends the identifier-keyed cache contract with a method that records an event message.
 */
namespace AS.Core.Caching.Interfaces;

public interface IInMemoryCache : ICache
{
    void LogEvent(string eventMessage);
}
