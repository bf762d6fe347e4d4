/*
 * A queue factory that also exposes its StackExchange.Redis ConnectionMultiplexer.
 */
using StackExchange.Redis;
namespace AS.Core.Queueing.Interfaces
{
    public interface IRedisQueueFactory : IQueueFactory
    {
        ConnectionMultiplexer Connection { get; }
    }
}
