/*
 * Hands out a queue helper typed to the message type T chosen on each call.
 */
namespace AS.Core.Queueing.Interfaces
{
    public interface IQueueFactory
    {
        IQueueHelper<T> GetQueueHelper<T>();
    }
}
