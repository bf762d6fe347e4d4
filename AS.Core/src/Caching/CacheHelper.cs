using System;
using System.Threading.Tasks;
using AS.Core.Caching.Interfaces;

namespace AS.Core.Caching
{
    public static class CacheHelper
    {
        /// <summary>
        ///     Aides with caching an item when there is a miss in the cache.
        /// </summary>
        /// <typeparam name="T">The type of object being cached aside.</typeparam>
        /// <param name="cache">The cache being used by the integration.</param>
        /// <param name="getItemAction">The method to execute when the object is missing from the cache.</param>
        /// <param name="identifiers">The unique key identifiers for the item, like its id.</param>
        /// <returns>The object that was cached (or retrieved from the cache).</returns>
        public static async Task<T> CacheAside<T>(this ICache cache, Func<Task<T>> getItemAction,
            params string[] identifiers) where T : class
        {
            return await InternalCacheAside(cache, getItemAction, null, identifiers);
        }

        public static async Task<T> CacheAside<T>(this ICache cache, Func<Task<T>> getItemAction, TimeSpan cacheDuration, params string[] identifiers) where T : class
        {
            return await InternalCacheAside(cache, getItemAction, cacheDuration, identifiers);
        }

        /// <summary>
        /// Read, then fetch, then write is not atomic, so concurrent misses may each call
        /// getItemAction. A null result from the fetch is still passed to TryAdd, and the next call
        /// misses again.
        /// </summary>
        private static async Task<T> InternalCacheAside<T>(ICache cache, Func<Task<T>> getItemAction, TimeSpan? cacheDuration, params string[] identifiers) where T : class
        {
            var item = await cache.Get<T>(identifiers);

            if (item != null) return item;

            T newItem = await getItemAction();

            // Without a duration the cache's own default expiry applies.
            if (cacheDuration != null)
            {
                await cache.TryAdd(newItem, cacheDuration.Value, identifiers);
            }
            else
            {
                await cache.TryAdd(newItem, identifiers);
            }

            return newItem;
        }

        /// <summary>
        ///     Aides with caching an item when there is a miss in the cache.
        /// </summary>
        /// <typeparam name="T">The type of object being cached aside.</typeparam>
        /// <param name="cache">The cache being used by the integration.</param>
        /// <param name="getItemAction">The method to execute when the object is missing from the cache.</param>
        /// <param name="identifiers">The unique key identifiers for the item, like its id.</param>
        /// <returns>The object that was cached (or retrieved from the cache).</returns>
        public static async Task<T> CacheAside<T>(this ICache cache, Func<T> getItemAction, params string[] identifiers) where T : class
        {
            // The synchronous delegate is wrapped in a task that is already complete, so it runs
            // on the calling thread.
            return await InternalCacheAside(cache, async () => getItemAction(), null, identifiers);
        }

        public static async Task<T> CacheAside<T>(this ICache cache, Func<T> getItemAction, TimeSpan cacheDuration, params string[] identifiers) where T : class
        {
            return await InternalCacheAside(cache, async () => getItemAction(), cacheDuration, identifiers);
        }
    }
}
