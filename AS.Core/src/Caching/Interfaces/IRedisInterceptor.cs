/*
 * Receives a method name with the start and end time of one call.
 */
using System;
using System.Threading.Tasks;

namespace AS.Core.Caching.Interfaces;

public interface IRedisInterceptor
{
    Task TrackCall(string method, DateTime start, DateTime end);
}
