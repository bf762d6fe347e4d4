/*
 * Holds the connection string, database number, retry count, retry pause and channel prefix for a
 * Redis queue.
 */
namespace AS.Core.Queueing.Interfaces
{
    public interface IRedisQueueConfiguration
    {
        string RedisConnectionString { get; }
        short RedisDBNumber { get; }
        short RetryCount { get; }
        short RetryPause { get; }
        string ChannelPrefix { get; }
    }
}
