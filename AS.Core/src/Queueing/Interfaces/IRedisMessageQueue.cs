/*
 * A lower-level Redis queue contract that hands consumers raw RedisValue payloads, with an
 * optional keyName that defaults to null on every member. Publishing comes in broadcasting and
 * NoBroadcast forms, each for a single item or a list, and each in sync and async versions.
 * Consumers either pop a batch, passed as a List<RedisValue> to an Action with count defaulting to
 * 1000, or pop items one at a time into an async callback with an optional count; every pop
 * returns an int.
 */
using StackExchange.Redis;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Queueing.Interfaces
{
    public interface IRedisMessageQueue
    {
        Task PublishNoBroadcastAsync<T>(T item, string keyName = null);

        void PublishNoBroadcast<T>(T item, string keyName = null);

        Task PublishListNoBroadcastAsync<T>(IEnumerable<T> items, string keyName = null);

        void PublishListNoBroadcast<T>(IEnumerable<T> items, string keyName = null);

        Task PublishAsync<T>(T item, string keyName = null);

        void Publish<T>(T item, string keyName = null);

        Task PublishListAsync<T>(IEnumerable<T> items, string keyName = null);

        void PublishList<T>(IEnumerable<T> items, string keyName = null);

        Task UnsubscribeAsync();

        void Unsubscribe();

        Task<int> PopListFromQueueAsync<T>(System.Action<List<RedisValue>> method, string keyName = null, long count = 1000);

        int PopListFromQueue<T>(System.Action<List<RedisValue>> method, string keyName = null, long count = 1000);

        Task<int> PopFromQueueAsync<T>(System.Func<RedisValue, Task> method, string keyName = null, int? count = null);

        int PopFromQueue<T>(System.Func<RedisValue, Task> method, string keyName = null, int? count = null);

        Task<T> PeekAsync<T>(string keyName = null);

        Task<bool> RemoveAsync<T>(T item, string keyName = null);

        /// <summary>
        /// Subscribing registers an async callback that receives each RedisValue; UnsubscribeAsync
        /// and Unsubscribe take no key.
        /// </summary>
        Task SubscribeAsync<T>(System.Func<RedisValue, Task> method, string keyName = null);

        void Subscribe<T>(System.Func<RedisValue, Task> method, string keyName = null);

        Task<bool> DeleteQueueAsync<T>(string keyName = null);
    }
}
