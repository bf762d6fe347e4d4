/*
 * A disposable holder of two Redis connection factories, one for cache connections and one for
 * queue connections.
 */
using System;

namespace AS.Core.Redis
{
    public interface IRedisConnectionManager : IDisposable
    {
        IRedisConnectionFactory GetCacheConnectionFactory();

        IRedisConnectionFactory GetQueueConnectionFactory();
    }
}
