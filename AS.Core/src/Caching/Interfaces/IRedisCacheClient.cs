/*
 * Contract for a Redis-backed store: plain strings, JSON objects with an expiry given as a
 * TimeSpan or in minutes, an atomic set-or-increment counter, key deletion by name or by pattern,
 * and objects kept as hashes whose fields can be incremented or overwritten in one call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Caching.Interfaces;

public interface IRedisCacheClient
{
    Task SetCacheObjectAsync<T>(string key, T value, TimeSpan? expiryTime = null);

    Task<T> GetCacheObjectAsync<T>(string key);

    Task<bool> RemoveCacheObjectAsync(string key);

    Task SetStringAsync(string key, string value);

    Task SetCacheObjectAsync<T>(string key, T value, int expiryMinutes);

    Task<string> GetStringAsync(string key);

    [Obsolete("This method is not performant at scale.")]
    Task RemoveCachedObjectsByPatternAsync(string pattern);

    Task<long> SetOrIncrementAsync(string key, long incrementBy, TimeSpan? expiryTime = null);

    Task SetHashKeyAsync<T>(string key, T obj, TimeSpan? expiration = null);

    Task<T?> GetHashKeyAsync<T>(string key)
        where T : new();

    /// <summary>
    /// Returns the whole hash after the increments and updates are applied, mapped onto a new T.
    /// </summary>
    Task<T?> UpdateHashKey<T>(
        string key,
        Dictionary<string, int> increments,
        Dictionary<string, object> updates,
        TimeSpan? expiration)
        where T : new();
}
