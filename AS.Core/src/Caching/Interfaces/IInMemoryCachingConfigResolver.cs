/*
 * Exposes the settings read for an in-memory cache: scan frequency, time to live, size limit and
 * per-entry weight.
 */
namespace AS.Core.Caching.Interfaces;

public interface IInMemoryCachingConfigResolver
{
    int CacheExpirationScanFrequencyMinutes { get; }

    long CacheMaximumUnits { get; }

    int CacheTTLMinutes { get; }

    long CacheUnitWeight { get; }
}
