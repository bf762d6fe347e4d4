/*
 * Typed wrapper over IRedisMessageQueue that turns T values into queue items and raw queue values
 * back into T through RedisHelpers.Deserialize. No key name is ever passed, so in
 * RedisMessageQueue every call falls back to the type name of T as the queue key. The Add
 * overloads choose between the broadcasting and the silent publish calls. Subscribe and Check wrap
 * the caller's process delegate in one that deserializes each popped value first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AS.Core.Queueing.Interfaces;
using StackExchange.Redis;

namespace AS.Core.Queueing
{
    public class RedisQueueHelper<T> : IQueueHelper<T>
    {
        private readonly IRedisMessageQueue _redisMessageQueue;

        public RedisQueueHelper(IRedisMessageQueue redisMessageQueue)
        {
            _redisMessageQueue = redisMessageQueue;
        }

        public async Task SubscribeAsync(Func<T, Task> process)
        {
            // In RedisMessageQueue, subscribing first drains the items already queued and then
            // drains again on each channel message, so an exception from deserializing or from
            // process ends that drain.
            await _redisMessageQueue.SubscribeAsync<T>(async (value) => {
                await process(RedisHelpers.Deserialize<T>(value));
            });
        }

        public void Subscribe(Func<T, Task> process)
        {
            _redisMessageQueue.Subscribe<T>(async (value) => {
                await process(RedisHelpers.Deserialize<T>(value));
            });
        }

        public async Task AddAsync(T message, bool broadcastToSubscribers = false)
        {
            // Broadcasting is off by default, so the item is only queued and waits until a later
            // broadcast triggers a drain or a Check pops it.
            if (broadcastToSubscribers)
                await _redisMessageQueue.PublishAsync(message);
            else
                await _redisMessageQueue.PublishNoBroadcastAsync(message);
        }

        public void Add(T message, bool broadcastToSubscribers = false)
        {
            if (broadcastToSubscribers)
                _redisMessageQueue.Publish(message);
            else
                _redisMessageQueue.PublishNoBroadcast(message);
        }

        /// <summary>
        /// The items are materialized once and sent as one left push with a single channel
        /// notification for the whole batch, not one per item.
        /// </summary>
        public async Task AddAsync(IEnumerable<T> message, bool broadcastToSubscribers = false)
        {
            if (broadcastToSubscribers)
                await _redisMessageQueue.PublishListAsync(message.ToList());
            else
                await _redisMessageQueue.PublishListNoBroadcastAsync(message.ToList());
        }

        public void Add(IEnumerable<T> message, bool broadcastToSubscribers = false)
        {
            if (broadcastToSubscribers)
                _redisMessageQueue.PublishList(message.ToList());
            else
                _redisMessageQueue.PublishListNoBroadcast(message.ToList());
        }

        /// <summary> Retrieves items from the queue. </summary>
        /// <param name="process"> The process. </param>
        /// <param name="count">   Maximum number of items to process. </param>
        /// <returns> Number of processed items. </returns>
        public async Task<int> CheckAsync(Func<T, Task> process, int count = 1)
        {
            // Because count defaults to 1, a bare call handles at most one item; it returns 0 when
            // the queue is empty.
            int itemCount = await _redisMessageQueue.PopFromQueueAsync<T>(async (value) => {
                await process(RedisHelpers.Deserialize<T>(value));
            }, null, count);

            return itemCount;
        }

        public int Check(Func<T, Task> process, int count)
        {
            // count caps the items handled: with count 5 and 3 items queued, all 3 are processed
            // and 3 is returned.
            int itemCount = _redisMessageQueue.PopFromQueue<T>(async (value) => {
                await process(RedisHelpers.Deserialize<T>(value));
            }, null, count);

            return itemCount;
        }

        /// <summary>
        /// Returns default(T) when the queue is missing or empty; it reads the tail, which is the
        /// next item to be popped.
        /// </summary>
        public async Task<T> PeekAsync() => await _redisMessageQueue.PeekAsync<T>();

        /// <summary>
        /// Removes list entries equal to the item's JSON, so it only matches when serialization
        /// gives the same text.
        /// </summary>
        public async Task<bool> RemoveAsync(T item) => await _redisMessageQueue.RemoveAsync<T>(item);

        /// <summary>
        /// This calls UnsubscribeAll, which drops every channel subscription made through that
        /// subscriber, not just the one for T.
        /// </summary>
        public async Task UnsubscribeAsync() => await _redisMessageQueue.UnsubscribeAsync();

        public void Unsubscribe() => _redisMessageQueue.Unsubscribe();

        public async Task<bool> DeleteQueueAsync() => await _redisMessageQueue.DeleteQueueAsync<T>();
    }
}
