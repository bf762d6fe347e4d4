/*
 * Returns a StackExchange.Redis ConnectionMultiplexer and is IDisposable, so its owner disposes it
 * when finished.
 */
using System;

using StackExchange.Redis;

namespace AS.Core.Redis
{
    public interface IRedisConnectionFactory : IDisposable
    {
        ConnectionMultiplexer GetConnection();
    }
}
