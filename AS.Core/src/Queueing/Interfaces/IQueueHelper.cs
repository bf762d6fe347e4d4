/*
 * Gives typed queue operations for messages of type T. Callers can add one or many messages,
 * optionally broadcasting them to subscribers, and Check passes up to count messages (default 1)
 * to a callback and returns an int. Other members peek at or remove one item, subscribe or
 * unsubscribe a handler, and delete the queue. Ten of the thirteen members come in sync and async
 * pairs, while PeekAsync, RemoveAsync and DeleteQueueAsync exist only in async form.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AS.Core.Queueing.Interfaces
{
    public interface IQueueHelper<T>
    {
        void Subscribe(System.Func<T, Task> process);
        Task SubscribeAsync(System.Func<T, Task> process);
        void Add(T message, bool broadcastToSubscribers = false);
        Task AddAsync(T message, bool broadcastToSubscribers = false);
        void Add(IEnumerable<T> message, bool broadcastToSubscribers = false);
        Task AddAsync(IEnumerable<T> message, bool broadcastToSubscribers = false);
        int Check(System.Func<T, Task> process, int count = 1);
        Task<int> CheckAsync(System.Func<T, Task> process, int count = 1);
        Task<T> PeekAsync();
        Task<bool> RemoveAsync(T item);
        void Unsubscribe();
        Task UnsubscribeAsync();
        Task<bool> DeleteQueueAsync();
    }
}
