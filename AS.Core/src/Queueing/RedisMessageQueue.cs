using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AS.Core.Queueing.Interfaces;
using StackExchange.Redis;

namespace AS.Core.Queueing
{
    /// <summary> A redis message queue. </summary>
    public class RedisMessageQueue : IRedisMessageQueue
    {
        #region Variables ====================================================
        private readonly IRedisQueueConfiguration _configuration;
        private readonly IConnectionMultiplexer _redis;
        private readonly IQueueNamingHelper _queueNamingHelper;
        private readonly Lazy<IDatabase> _lazyActiveDb;
        private readonly Lazy<ISubscriber> _lazySubscriber;

        private IDatabase ActiveDb => _lazyActiveDb.Value;
        private ISubscriber Sub => _lazySubscriber.Value;
        #endregion

        #region Constructor ==================================================
        public RedisMessageQueue(IRedisQueueConfiguration configuration, 
            IConnectionMultiplexer redis, IQueueNamingHelper queueNamingHelper)
        {
            _configuration = configuration;
            _redis = redis;
            _queueNamingHelper = queueNamingHelper;

            // The database is chosen lazily, so building this object never touches the connection;
            // the configured number is cast to int for GetDatabase.
            _lazyActiveDb = new Lazy<IDatabase>(() => _redis.GetDatabase((int) _configuration.RedisDBNumber));
            _lazySubscriber = new Lazy<ISubscriber>(() => _redis.GetSubscriber());
        }
        #endregion

        private IEnumerable<RedisValue> ConvertToRedisList<T>(IEnumerable<T> items) 
            => items.Select(item => RedisHelpers.ToJson(item)).Select(dummy => (RedisValue)dummy).ToList();

        #region Publish ======================================================
        /// <summary>
        /// Pushes every item in one LPUSH, so a batch lands together. Consumers pop from the right,
        /// giving first-in-first-out order.
        /// </summary>
        private async Task PublishAndRetryAsync<T>(IList<T> items, string keyName = null, int retry = 0, bool broadcast = true)
        {
            // With no key name the queue is keyed by the type's short name, so two types with the
            // same name in different namespaces share a queue.
            keyName = keyName ?? typeof(T).Name;
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            IEnumerable<RedisValue> values = ConvertToRedisList(items);
            try
            {
                await ActiveDb.ListLeftPushAsync(queueName, values.ToArray());
                // Clears any expiry on the queue key after each push, so a queue that is still in
                // use is never dropped by a TTL. Sent fire-and-forget, so its failure is not seen
                // here.
                ActiveDb.KeyPersist(queueName, CommandFlags.FireAndForget);

                if (broadcast)
                {
                    string channel = _queueNamingHelper.GetSubscriberChannel(keyName);
                    // The message body is empty. Subscribers only take it as a signal to drain the
                    // queue, not as the data itself.
                    await Sub.PublishAsync(channel, string.Empty);
                }
            }
            catch (RedisException)
            {
                // Uses <= so up to RetryCount + 1 retries follow the first attempt. With
                // RetryCount 2 there are four attempts in all before the exception is rethrown.
                if (retry <= _configuration.RetryCount)
                {
                    await Task.Delay((int)this._configuration.RetryPause);
                    // A retry pushes the whole batch again. If the first push reached the server
                    // before the error, the items may be queued twice.
                    await PublishAndRetryAsync(items, keyName, retry + 1, broadcast); //retry
                }
                else
                {
                    throw;
                }
            }
        }

        private void PublishAndRetry<T>(IList<T> items, string keyName = null, int retry = 0, bool broadcast = true)
        {
            keyName = keyName ?? typeof(T).Name;
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            IEnumerable<RedisValue> values = ConvertToRedisList(items);
            try
            {
                ActiveDb.ListLeftPush(queueName, values.ToArray());
                ActiveDb.KeyPersist(queueName, CommandFlags.FireAndForget);

                if (broadcast)
                {
                    string channel = _queueNamingHelper.GetSubscriberChannel(keyName);
                    Sub.Publish(channel, string.Empty);
                }
            }
            catch (RedisException)
            {
                if (retry <= _configuration.RetryCount)
                {
                    // Blocks the calling thread for the retry pause, because this path is
                    // synchronous.
                    Task.Run(async () => { await Task.Delay((int)this._configuration.RetryPause); }).Wait();
                    PublishAndRetry(items, keyName, retry + 1, broadcast); //retry
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The NoBroadcast variants queue the item without signalling the channel, so subscribers
        /// only see it on their next drain.
        /// </summary>
        public void PublishNoBroadcast<T>(T item, string keyName = null)
            => PublishAndRetry(new List<T> { item }, keyName, 0, false);
        
        public async Task PublishNoBroadcastAsync<T>(T item, string keyName = null) => 
            await PublishAndRetryAsync(new List<T> {item}, keyName, 0, false);

        public void PublishListNoBroadcast<T>(IEnumerable<T> items, string keyName = null)
            => PublishAndRetry(items.ToList(), keyName, 0, false);
        
        public async Task PublishListNoBroadcastAsync<T>(IEnumerable<T> items, string keyName = null)
            => await PublishAndRetryAsync(items.ToList(), keyName, 0, false);

        /// <summary> Publish an item to the message queue asynchronously.  </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="item"> The item. </param>
        /// <param name="keyName">Name of the key.</param>
        public async Task PublishAsync<T>(T item, string keyName = null)
            => await PublishAndRetryAsync(new List<T> { item }, keyName);

        /// <summary> Publish an item to the message queue. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="item"> The item. </param>
        /// <param name="keyName">Name of the key.</param>
        public void Publish<T>(T item, string keyName = null) 
            => PublishAndRetry(new List<T> { item }, keyName);

        /// <summary> Publish a list of items to the message queue asynchronously.  </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="items"> The items. </param>
        /// <param name="keyName">Name of the key.</param>
        public async Task PublishListAsync<T>(IEnumerable<T> items, string keyName = null)
            => await PublishAndRetryAsync(items.ToList(), keyName);

        /// <summary> Publish a list of items to the message queue. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="items"> The items. </param>
        /// <param name="keyName">Name of the key.</param>
        public void PublishList<T>(IEnumerable<T> items, string keyName = null)
            => PublishAndRetry(items.ToList(), keyName);
        #endregion

        #region Retrieve =====================================================

        public async Task UnsubscribeAsync() => await Sub.UnsubscribeAllAsync();

        public void Unsubscribe() => Sub.UnsubscribeAll();

        /// <summary> Retrieve a list of items from the message queue asynchronously. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="method"> The method. </param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="count">Max count of items in the retrieved list</param>
        /// <returns>List count from popped results.</returns>
        public async Task<int> PopListFromQueueAsync<T>(Action<List<RedisValue>> method, string keyName = null, long count = 1000)
        {
            // Pops at most count items, one round trip each. A count of zero or less still calls
            // method with an empty list once the key exists.
            keyName = keyName ?? typeof(T).Name;
            List<RedisValue> retVal = new List<RedisValue>();
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            // A missing key returns 0 without calling method. An existing but emptied key calls
            // method with an empty list.
            if (ActiveDb.KeyExists((queueName)))
            {
                while (retVal.Count < count)
                {
                    var value = await ActiveDb.ListRightPopAsync(queueName);
                    ActiveDb.KeyPersist(queueName, CommandFlags.FireAndForget); //reset for TTL
                    if (!value.HasValue)
                    {
                        break; //no more items
                    }
                    retVal.Add(value);
                }
                // Items are already removed from Redis before method runs, so if method throws
                // they are lost.
                method(retVal);
                return retVal.Count;
            }
            return 0;
        }

        /// <summary> Retrieve a list of items from the message queue. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="method">The method.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="count">Max count of items in the retrieved list</param>
        /// <returns>List count from popped results.</returns>
        public int PopListFromQueue<T>(Action<List<RedisValue>> method, string keyName = null, long count = 1000)
        {
            keyName = keyName ?? typeof(T).Name;
            List<RedisValue> retVal = new List<RedisValue>();
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            if (ActiveDb.KeyExists((queueName)))
            {
                while (retVal.Count < count)
                {
                    var value = ActiveDb.ListRightPop(queueName);
                    ActiveDb.KeyPersist(queueName, CommandFlags.FireAndForget); //reset for TTL
                    if (!value.HasValue)
                    {
                        break; //no more items
                    }
                    retVal.Add(value);
                }
                method(retVal);
                return retVal.Count;
            }
            return 0;
        }

        /// <summary> Pop items from the message queue and process them asynchronously. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="method"> Process the message queue item. </param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="count">Max count of items to process; all available items when null.</param>
        /// <returns>Number of processed items.</returns>
        public async Task<int> PopFromQueueAsync<T>(Func<RedisValue, Task> method, string keyName = null, int? count = null)
        {
            keyName = keyName ?? typeof(T).Name;
            return await ProcessAvailableItemsAsync(method, keyName, count);
        }

        /// <summary> Pop items from the message queue and process them. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="method"> Process the message queue item. </param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="count">Max count of items to process; all available items when null.</param>
        /// <returns>Number of processed items.</returns>
        public int PopFromQueue<T>(Func<RedisValue, Task> method, string keyName = null, int? count = null)
        {
            keyName = keyName ?? typeof(T).Name;
            return ProcessAvailableItems(method, keyName, count);
        }

        private async Task<int> ProcessAvailableItemsAsync(Func<RedisValue, Task> method, string keyName, int? max = null)
        {
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            var value = await ActiveDb.ListRightPopAsync(queueName);
            int executions = 0;
            while (value.HasValue)
            {
                // Each item is popped before it is processed, so an exception from method drops
                // that item and stops the loop.
                await method(value); //process item
                executions++;
                // Stops after max items; a null max drains until the list is empty, including
                // items pushed during processing.
                if (max.HasValue && executions >= max)
                {
                    return executions; //don't process all the items
                }
                value = await ActiveDb.ListRightPopAsync(queueName);
            }
            return executions;
        }

        private int ProcessAvailableItems(Func<RedisValue, Task> method, string keyName, int? max = null)
        {
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            var value = ActiveDb.ListRightPop(queueName);
            int executions = 0;
            while (value.HasValue)
            {
                // The returned task is waited on before the next pop, as the async loop awaits it,
                // so items are handled one at a time and an exception stops the loop.
                method(value).GetAwaiter().GetResult();
                executions++;
                if (max.HasValue && executions >= max)
                {
                    return executions; //don't process all the items
                }
                value = ActiveDb.ListRightPop(queueName); //next iteration
            }
            return executions;
        }

        /// <summary> Peek at the next item of the message queue without removing it asynchronously. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="keyName">Name of the key.</param>
        /// <returns>An item from the message queue.  Null if none are available.</returns>
        public async Task<T> PeekAsync<T>(string keyName = null)
        {
            keyName = keyName ?? typeof(T).Name;
            T retVal = default;
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            if (ActiveDb.KeyExists((queueName)))
            {
                // Index -1 is the right end, which is the next item to be popped.
                var value = await ActiveDb.ListGetByIndexAsync(queueName, -1);
                ActiveDb.KeyPersist(queueName, CommandFlags.FireAndForget); //reset for TTL
                retVal = value.HasValue ? RedisHelpers.Deserialize<T>(value) : default;
            }
            return retVal;
        }

        /// <summary> Remove a specific item from the message queue asynchronously. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="item"> The item. </param>
        /// <param name="keyName">Name of the key.</param>
        public async Task<bool> RemoveAsync<T>(T item, string keyName = null)
        {
            keyName = keyName ?? typeof(T).Name;
            string queueName = _queueNamingHelper.GetRedisQueueName(keyName);
            if (ActiveDb.KeyExists((queueName)))
            {
                // Removal matches the exact serialized string, so the item must serialize to the
                // same JSON it was queued with. All equal copies are removed.
                var redisValue = RedisHelpers.ToJson(item);
                return await ActiveDb.ListRemoveAsync(queueName, redisValue) > 0;
            }
            return false;
        }
        #endregion

        /// <summary> Subscribe to a message queue asynchronously so that the supplied method is notified when items are available. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="method"> Process the message queue item. </param>
        /// <param name="keyName">Name of the key.</param>
        public async Task SubscribeAsync<T>(Func<RedisValue, Task> method, string keyName = null)
        {
            keyName = keyName ?? typeof(T).Name;
            // Drains items already queued before subscribing, since a notification sent earlier
            // would not reach this subscriber.
            await this.ProcessAvailableItemsAsync(method, keyName);
            string subscriberChannel = _queueNamingHelper.GetSubscriberChannel(keyName);
            // Unsubscribing first keeps one handler per channel when Subscribe is called again for
            // the same key.
            await Sub.UnsubscribeAsync(subscriberChannel);
            await Sub.SubscribeAsync(subscriberChannel, async (_, __) => {
                await ProcessAvailableItemsAsync(method, keyName);
            });
        }

        /// <summary> Subscribe to a message queue so that the supplied method is notified when items are available. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="method"> The method. </param>
        /// <param name="keyName">Name of the key.</param>
        public void Subscribe<T>(Func<RedisValue, Task> method, string keyName = null)
        {
            keyName = keyName ?? typeof(T).Name;
            ProcessAvailableItems(method, keyName);
            string channel = _queueNamingHelper.GetSubscriberChannel(keyName);
            Sub.Unsubscribe(channel);
            Sub.Subscribe(channel, async (_, __) => { ProcessAvailableItems(method, keyName); });
        }

        /// <summary> Delete a message queue asynchronously. </summary>
        /// <typeparam name="T"> Generic type parameter. </typeparam>
        /// <param name="keyName">Name of the key.</param>
        public async Task<bool> DeleteQueueAsync<T>(string keyName = null)
        {
            keyName = keyName ?? typeof(T).Name;
            var redisKey = _queueNamingHelper.GetRedisQueueName(keyName);
            var exists = ActiveDb.KeyExists(redisKey);
            return exists && await ActiveDb.KeyDeleteAsync(redisKey);
        }
	}
}
