/*
 * Implements ICache on top of IRedisCacheClient by joining the identifiers with colons into one
 * Redis key and passing each call through. The expiration given to the constructor applies when
 * TryAdd gets no duration. Get, both TryAdd overloads and Remove first reject interface types; the
 * counter and hash methods do not check.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AS.Core.Caching.Interfaces;

namespace AS.Core.Caching;

public class SimpleCache : ICache
{
    private readonly TimeSpan _expiration;
    private readonly IRedisCacheClient _redis;

    public SimpleCache(IRedisCacheClient redisCacheClient, TimeSpan expiration)
    {
        _expiration = expiration;
        _redis = redisCacheClient;
    }

    /// <summary>
    /// Example: identifiers ("user", "42") give the key "user:42".
    /// </summary>
    public async Task<T> Get<T>(params string[] identifiers)
    {
        Validate<T>();
        return await _redis.GetCacheObjectAsync<T>(string.Join(":", identifiers));
    }

    public async Task TryAdd<T>(T value, params string[] identifiers)
    {
        Validate<T>();
        await _redis.SetCacheObjectAsync(string.Join(":", identifiers), value, _expiration);
    }

    public async Task TryAdd<T>(T value, TimeSpan cacheDuration, params string[] identifiers)
    {
        Validate<T>();
        await _redis.SetCacheObjectAsync(string.Join(":", identifiers), value, cacheDuration);
    }

    public async Task<int> AddOrIncrement(int incrementBy, TimeSpan cacheDuration, params string[] identifiers)
    {
        // The counter comes back from Redis as a long and is cast to int.
        return (int)await _redis.SetOrIncrementAsync(string.Join(":", identifiers), incrementBy, cacheDuration);
    }

    public async Task Remove<T>(params string[] identifiers)
    {
        Validate<T>();
        await _redis.RemoveCacheObjectAsync(string.Join(":", identifiers));
    }

    public async Task SetHashKeyAsync<T>(T obj, TimeSpan? expiration, params string[] identifiers)
    {
        await _redis.SetHashKeyAsync(string.Join(":", identifiers), obj, expiration);
    }

    public async Task<T?> GetHashKeyAsync<T>(params string[] identifiers)
        where T : new()
    {
        return await _redis.GetHashKeyAsync<T>(string.Join(":", identifiers));
    }

    public async Task<T?> UpdateHashKey<T>(
        Dictionary<string, int> increments,
        Dictionary<string, object> updates,
        TimeSpan? expiration,
        params string[] identifiers)
        where T : new()
    {
        return await _redis.UpdateHashKey<T>(
            string.Join(":", identifiers),
            increments,
            updates,
            expiration);
    }

    /// <summary>
    /// Interface types are rejected because the stored JSON records no concrete type to deserialize
    /// into.
    /// </summary>
    private void Validate<T>()
    {
        if (typeof(T).IsInterface)
        {
            throw new ArgumentOutOfRangeException(nameof(T), "Cannot cache an interface as it will not be able to be re-instantiated when retrieved.");
        }
    }
}
