/*
 * Implements the cache contract on top of a process-local MemoryCache whose scan frequency and
 * total size budget come from the config resolver at construction. Every read, add and remove
 * first turns its identifier list into one string key through CreateKey, so all three share the
 * same key format and validation. Each added entry carries the configured TTL, a unit weight and a
 * post-eviction callback that reports removals, capacity evictions and expirations through the
 * optional Application Insights logger. The timed, counter and hash operations of the contract
 * throw NotSupportedException.
 */
using AS.Core.Caching.Interfaces;
using AS.Core.Interfaces;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Caching
{
    public class InMemoryCache : ICache, IDisposable
    {
        private readonly IMemoryCache _cache;
        private readonly IAppInsightsLogger _appInsightsLogger;
        private readonly IInMemoryCachingConfigResolver _inMemoryCachingConfigResolver;
        private bool _disposed = false;

        public InMemoryCache(
            IAppInsightsLogger appInsightsLogger,
            IInMemoryCachingConfigResolver inMemoryCachingConfigResolver)
        {
            // Setting SizeLimit makes the cache count sizes, so every entry must declare a Size;
            // GetMemoryCacheEntryOptions always sets one. Example: a limit of 100 units with a
            // unit weight of 2 holds about 50 entries before capacity compaction starts removing
            // some.
            var memoryCacheOptions = new MemoryCacheOptions
            {
                ExpirationScanFrequency = TimeSpan.FromMinutes(inMemoryCachingConfigResolver.CacheExpirationScanFrequencyMinutes),
                SizeLimit = inMemoryCachingConfigResolver.CacheMaximumUnits
            };

            _cache = new MemoryCache(memoryCacheOptions);
            _appInsightsLogger = appInsightsLogger;
            _inMemoryCachingConfigResolver = inMemoryCachingConfigResolver;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // Only an explicit Dispose call releases the owned MemoryCache; the finalizer path
            // skips managed objects, which may already have been finalized.
            if (disposing)
            {
                _cache?.Dispose();
            }

            _disposed = true;
        }

        ~InMemoryCache() => Dispose(false);

        // This public Dispose method is needed for the IDisposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing when no logger was supplied; because it is virtual, subclasses can redirect
        /// the eviction messages.
        /// </summary>
        public virtual void LogEvent(string eventMessage)
        {
            if (_appInsightsLogger != null)
            {
                _appInsightsLogger.LogEvent(eventMessage);
            }
        }

        public async Task<T> Get<T>(params string[] identifiers)
        {
            var key = CreateKey(identifiers);

            // A miss returns default(T), so callers cannot tell a missing entry from one that
            // holds the default value, although TryAdd never stores defaults. The cast throws
            // InvalidCastException if the entry was stored as an incompatible type.
            if (_cache.TryGetValue(key, out object value))
            {
                return await Task.FromResult((T)value);
            }

            return await Task.FromResult(default(T));
        }

        public async Task TryAdd<T>(T value, params string[] identifiers)
        {
            // Key validation runs before the default-value check, so invalid identifiers throw
            // even when the value would have been skipped.
            var key = CreateKey(identifiers);

            // Null references and default value-type values such as 0 or false are not cached.
            if (EqualityComparer<T>.Default.Equals(value, default))
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            // Set overwrites any existing entry under the same key, which fires the Replaced
            // eviction that the callback deliberately leaves unlogged.
            _cache.Set(key, value, GetMemoryCacheEntryOptions());
        }

        public async Task Remove<T>(params string[] identifiers)
        {
            var key = CreateKey(identifiers);

            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            // Removing an absent key has no effect; removing a present one fires the callback with
            // the Removed reason.
            _cache.Remove(key);
        }

        /// <summary>
        /// Parts are joined with underscores, so ("user", "42") becomes "user_42". Because parts
        /// may themselves contain underscores, ("a_b") and ("a", "b") produce the same key.
        /// </summary>
        private static string CreateKey(params string[] keyParts)
        {
            if (keyParts == null || keyParts.Length == 0)
                throw new ArgumentException("At least one key must be provided.", nameof(keyParts));

            foreach (var part in keyParts)
            {
                if (string.IsNullOrWhiteSpace(part))
                    throw new ArgumentException("Keys must not be null, empty, or whitespace.", nameof(keyParts));
            }

            return string.Join("_", keyParts);
        }

        private MemoryCacheEntryOptions GetMemoryCacheEntryOptions()
        {
            // Expiry is absolute from insertion, so reads do not extend an entry's lifetime.
            var cacheEntryOptions = new MemoryCacheEntryOptions
            {
                AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(_inMemoryCachingConfigResolver.CacheTTLMinutes),
                Size = _inMemoryCachingConfigResolver.CacheUnitWeight,
                Priority = CacheItemPriority.Normal
            };

            // A fresh callback is attached to each entry, and it reaches the logger only when the
            // eviction happens.
            cacheEntryOptions.RegisterPostEvictionCallback((key, value, reason, state) =>
            {
                switch (reason)
                {
                    case EvictionReason.Removed: // Was removed
                        LogEvent($"Cache item '{key}' was removed.");
                        break;
                    case EvictionReason.Capacity: // Removed due to capacity constraints
                        LogEvent($"Cache item '{key}' was evicted due to capacity.");
                        break;
                    case EvictionReason.Expired:
                        LogEvent($"Cache item '{key}' was evicted due to Expiration.");
                        break;
                    case EvictionReason.Replaced: // It was likely just updated with a new value.
                        break;
                    default:
                        LogEvent($"Cache item '{key}' was evicted for an unknown reason.");
                        break;
                }
            });

            return cacheEntryOptions;
        }

        /// <summary>
        /// The remaining contract members always throw, so with this implementation callers can use
        /// only Get, TryAdd without a duration, and Remove.
        /// </summary>
        public Task TryAdd<T>(T value, TimeSpan cacheDuration, params string[] identifiers)
        {
            throw new NotSupportedException();
        }

        public Task<int> AddOrIncrement(int incrementBy, TimeSpan cacheDuration, params string[] identifiers)
        {
            throw new NotSupportedException();
        }

        public Task SetHashKeyAsync<T>(T obj, TimeSpan? expiration, params string[] identifiers)
        {
            throw new NotSupportedException();
        }

        public Task<T> GetHashKeyAsync<T>(params string[] identifiers) where T : new()
        {
            throw new NotSupportedException();
        }

        public Task<T> UpdateHashKey<T>(Dictionary<string, int> increments, Dictionary<string, object> updates, TimeSpan? expiration, params string[] identifiers) where T : new()
        {
            throw new NotSupportedException();
        }
    }
}
