/*
 * Drives the Redis message queue through a typed helper for QueueMessage, over the shared test
 * connection. It checks arrival order, peek and remove, handler runs, subscription with
 * broadcasts, retries on a failing push, and popping and deleting a raw list. The queue's key is
 * the naming prefix plus the message type name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AS.Core.Queueing;
using StackExchange.Redis;
using Xunit;

namespace AS.Core.Tests
{
    public class QueueMessage
    {
        public int Id { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// The Redis message queue against the local redis-server.
    /// </summary>
    public class QueueTests
    {
        /// <summary>
        /// The naming object counts its name lookups in NameRequests, which the retry test reads.
        /// </summary>
        private readonly TestQueueNaming _naming = new();
        private readonly TestQueueConfiguration _configuration = new();
        private readonly RedisMessageQueue _queue;
        private readonly RedisQueueHelper<QueueMessage> _helper;

        public QueueTests()
        {
            _queue = new RedisMessageQueue(_configuration, TestRedis.Connection, _naming);
            _helper = new RedisQueueHelper<QueueMessage>(_queue);
        }

        [Fact]
        public async Task AddPeekRemoveAndCheckInArrivalOrder()
        {
            await _helper.AddAsync(new QueueMessage { Id = 1, Text = "first" });
            await _helper.AddAsync(new[] { new QueueMessage { Id = 2, Text = "second" }, new QueueMessage { Id = 3, Text = "third" } });

            // Peek returns the oldest message without taking it, since the later Check still
            // handles Id 1.
            Assert.Equal(1, (await _helper.PeekAsync()).Id);
            // A new instance with equal content finds and removes the stored message, so matching
            // is by content.
            Assert.True(await _helper.RemoveAsync(new QueueMessage { Id = 2, Text = "second" }));

            var handled = new List<int>();
            // Of the two remaining messages, both are handled in arrival order and the count
            // handled is returned.
            Assert.Equal(2, await _helper.CheckAsync(m => { handled.Add(m.Id); return Task.CompletedTask; }, 5));
            Assert.Equal(new[] { 1, 3 }, handled);
            // The synchronous Check waits for each handler, as CheckAsync does.
            await _helper.AddAsync(new QueueMessage { Id = 4 });
            // The handler adds the id only after a 100 ms delay, so the next assertion shows that
            // Check waited for it.
            Assert.Equal(1, _helper.Check(async m => { await Task.Delay(100).ConfigureAwait(false); handled.Add(m.Id); }, 5));
            Assert.Equal(new[] { 1, 3, 4 }, handled);
            Assert.Equal(0, await _helper.CheckAsync(m => Task.CompletedTask));
            Assert.Null(await _helper.PeekAsync());
        }

        [Fact]
        public async Task SubscriberDrainsWaitingItemsAndIsNotifiedOfBroadcasts()
        {
            await _helper.AddAsync(new QueueMessage { Id = 1 });
            var received = new List<int>();
            var second = new TaskCompletionSource<bool>();
            // Item 1 is already queued and is handled before SubscribeAsync returns. The lock
            // guards the list because broadcast handling can run on another thread.
            await _helper.SubscribeAsync(m =>
            {
                lock (received)
                {
                    received.Add(m.Id);
                }
                if (m.Id == 2) second.TrySetResult(true);
                return Task.CompletedTask;
            });
            try
            {
                Assert.Equal(new[] { 1 }, received);
                await _helper.AddAsync(new QueueMessage { Id = 2 }, broadcastToSubscribers: true);
                // WhenAny bounds the wait for the broadcast handler to 5 s.
                Assert.Same(second.Task, await Task.WhenAny(second.Task, Task.Delay(5000)));
            }
            finally
            {
                await _helper.UnsubscribeAsync();
            }
        }

        [Fact]
        public async Task FailedPushIsRetriedThenRethrown()
        {
            // A string under the queue's key makes every push fail with WRONGTYPE.
            await TestRedis.Connection.GetDatabase().StringSetAsync(_naming.Prefix + nameof(QueueMessage), "not a list");
            // The counter is reset after setup so that only the failing push's lookups count.
            _naming.NameRequests = 0;

            await Assert.ThrowsAsync<RedisServerException>(() => _helper.AddAsync(new QueueMessage { Id = 1 }));
            Assert.Equal(_configuration.RetryCount + 2, _naming.NameRequests);
        }

        [Fact]
        public async Task PopListHandsOverAtMostCountAndDeleteReportsTheOutcome()
        {
            // Three ints go onto the queue "numbers" without notifying subscribers.
            await _queue.PublishListNoBroadcastAsync(new[] { 1, 2, 3 }, "numbers");
            List<RedisValue> popped = null;

            // At most 2 of the 3 values are popped, in order, and handed to the callback as
            // RedisValues.
            Assert.Equal(2, await _queue.PopListFromQueueAsync<int>(values => popped = values, "numbers", 2));
            Assert.Equal(new[] { "1", "2" }, popped.ConvertAll(v => (string)v));
            // Delete reports true when the queue existed and false once it is gone.
            Assert.True(await _queue.DeleteQueueAsync<int>("numbers"));
            Assert.False(await _queue.DeleteQueueAsync<int>("numbers"));
            // On a missing queue, 0 is returned and the callback, which would throw, is never
            // called.
            Assert.Equal(0, await _queue.PopListFromQueueAsync<int>(values => throw new InvalidOperationException(), "numbers"));
        }
    }
}
