/*
 * Wraps another ICache and rewrites every key before delegating: each call builds a segment list
 * from the prefix delegate, then the type name of T, then the caller's identifiers, and hands that
 * array to the inner cache. Values, durations, increments and results pass straight through, so
 * the wrapper only decides which keys different callers share.
 */
using AS.Core.Caching.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Caching
{
    public class KeyedCache : ICache
    {
        private readonly ICache _cache;
        /// <summary>
        /// Invoked on every key build, not once, so a delegate that reads changing state yields a
        /// different prefix per call.
        /// </summary>
        private readonly Func<List<string>> _prefixAction;

        public KeyedCache(ICache cache, Func<List<string>> prefixAction)
        {
            _cache = cache;
            _prefixAction = prefixAction;
        }

        public async Task<T> Get<T>(params string[] identifiers)
        {
            return await _cache.Get<T>(GetIdentifiers<T>(identifiers));
        }

        public async Task TryAdd<T>(T value, params string[] identifiers)
        {
            await _cache.TryAdd(value, GetIdentifiers<T>(identifiers));
        }

        public async Task TryAdd<T>(T value, TimeSpan cacheDuration, params string[] identifiers)
        {
            await _cache.TryAdd(value, cacheDuration, GetIdentifiers<T>(identifiers));
        }

        /// <summary>
        /// Counters are keyed under Int32, which keeps them apart from values of other types stored
        /// under the same identifiers.
        /// </summary>
        public async Task<int> AddOrIncrement(int incrementBy, TimeSpan cacheDuration, params string[] identifiers)
        {
            return await _cache.AddOrIncrement(incrementBy, cacheDuration, GetIdentifiers<int>(identifiers));
        }

        public async Task Remove<T>(params string[] identifiers)
        {
            await _cache.Remove<T>(GetIdentifiers<T>(identifiers));
        }

        public async Task SetHashKeyAsync<T>(T obj, TimeSpan? expiration, params string[] identifiers)
        {
            await _cache.SetHashKeyAsync(obj, expiration, GetIdentifiers<T>(identifiers));
        }

        public async Task<T> GetHashKeyAsync<T>(params string[] identifiers) where T : new()
        {
            return await _cache.GetHashKeyAsync<T>(GetIdentifiers<T>(identifiers));
        }

        public async Task<T> UpdateHashKey<T>(Dictionary<string, int> increments, Dictionary<string, object> updates,
            TimeSpan? expiration, params string[] identifiers) where T : new()
        {
            return await _cache.UpdateHashKey<T>(increments, updates, expiration, GetIdentifiers<T>(identifiers));
        }

        private string[] GetIdentifiers(params string[] identifiers)
        {
            var ids = new List<string>(_prefixAction());
            if (identifiers != null && identifiers.Length > 0)
            {
                ids.AddRange(identifiers);
            }

            return ids.ToArray();
        }

        /// <summary>
        /// For example, with prefix Global, T of List&lt;Order&gt; and identifier 42, the key is
        /// Global, List`1, Order, 42; null or empty identifiers just leave the type segments last.
        /// </summary>
        private string[] GetIdentifiers<T>(params string[] identifiers)
        {
            var ids = new List<string>(_prefixAction());

            ids.AddRange(GetGenericIdentifiers(typeof(T)));

            if (identifiers != null && identifiers.Length > 0)
            {
                ids.AddRange(identifiers);
            }

            return ids.ToArray();
        }

        /// <summary>
        /// Adds the type's Name and, for a generic type, only its first type argument's Name, so
        /// Dictionary&lt;string,int&gt; gives Dictionary`2 and String.
        /// </summary>
        private List<string> GetGenericIdentifiers(Type type)
        {
            var ids = new List<string> { type.Name };

            if (type.IsGenericType)
            {
                ids.Add(type.GetGenericArguments()[0].Name);
            }

            return ids;
        }
    }
}
