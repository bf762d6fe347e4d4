/*
 * Cache contract keyed by one or more identifier strings, which SimpleCache joins into a single
 * key: typed get, add with a default or given duration, an integer counter that is created or
 * incremented, removal, and objects stored as hashes whose fields can be updated in place.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace AS.Core.Caching.Interfaces;

public interface ICache
{
    Task<T> Get<T>(params string[] identifiers);

    Task TryAdd<T>(T value, params string[] identifiers);

    Task TryAdd<T>(T value, TimeSpan cacheDuration, params string[] identifiers);

    Task<int> AddOrIncrement(int incrementBy, TimeSpan cacheDuration, params string[] identifiers);

    Task Remove<T>(params string[] identifiers);

    Task SetHashKeyAsync<T>(T obj, TimeSpan? expiration, params string[] identifiers);

    Task<T> GetHashKeyAsync<T>(params string[] identifiers) where T : new();

    Task<T> UpdateHashKey<T>(
        Dictionary<string, int> increments,
        Dictionary<string, object> updates,
        TimeSpan? expiration,
        params string[] identifiers)
        where T : new();
}
