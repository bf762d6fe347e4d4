/*
 * Exercises the Redis-backed SimpleCache, the wrappers that prefix its keys, and the in-memory
 * cache. Each test reads raw keys back through the client or the shared Redis connection to check
 * how keys are built. In Redis, key parts are joined with ':'. The in-memory cache joins them with
 * '_' and reports removals and evictions as messages in its config's Events collection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AS.Core.Caching;
using AS.Core.Caching.Interfaces;
using Xunit;

namespace AS.Core.Tests
{
    public enum CacheState
    {
        Open,
        Closed
    }

    public class CacheItem
    {
        public string Name { get; set; }
        public int Count { get; set; }
        public CacheState State { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Limit defaults to 5, so the hash test stores null to show that null survives the round
        /// trip and is not replaced by the default.
        /// </summary>
        public int? Limit { get; set; } = 5;
        public string Label => Name + Count;
    }

    /// <summary>
    /// RedisCacheClient with SimpleCache, KeyedCache, GlobalCache and CacheAside, and the in-memory cache.
    /// </summary>
    public class CacheTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own 32-hex-digit scope
        /// and its keys cannot collide with other tests or runs.
        /// </summary>
        private readonly string _scope = "test:" + Guid.NewGuid().ToString("N");
        private readonly RedisCacheClient _client = new(new TestRedis());
        private readonly SimpleCache _cache;

        public CacheTests()
        {
            // One minute is the default expiry for TryAdd, which the first test checks by reading
            // the key's TTL.
            _cache = new SimpleCache(_client, TimeSpan.FromMinutes(1));
        }

        [Fact]
        public async Task SimpleCacheStoresReadsAndRemovesWithItsExpiry()
        {
            await _cache.TryAdd(new CacheItem { Name = "a", Count = 2 }, _scope, "1");

            Assert.Equal("a", (await _cache.Get<CacheItem>(_scope, "1")).Name);
            // The TTL is read straight from Redis under scope + ":1", bypassing the cache. This
            // shows that SimpleCache joins scope and key with ':'.
            var ttl = await TestRedis.Connection.GetDatabase().KeyTimeToLiveAsync(_scope + ":1");
            Assert.InRange(ttl.Value, TimeSpan.FromSeconds(50), TimeSpan.FromMinutes(1));
            // The counter starts at the first amount (3), and the next call adds 2, giving 5.
            Assert.Equal(3, await _cache.AddOrIncrement(3, TimeSpan.FromMinutes(1), _scope, "n"));
            Assert.Equal(5, await _cache.AddOrIncrement(2, TimeSpan.FromMinutes(1), _scope, "n"));

            await _cache.Remove<CacheItem>(_scope, "1");
            Assert.Null(await _cache.Get<CacheItem>(_scope, "1"));
        }

        [Fact]
        public async Task CounterWithAFractionalExpiryGetsItsTtlAndExpires()
        {
            // A fractional expiry of 1.5 s must be kept as a sub-second TTL (1 to 1.5 s), and the
            // key must be gone after the 2 s wait.
            Assert.Equal(1, await _cache.AddOrIncrement(1, TimeSpan.FromSeconds(1.5), _scope, "f"));

            var ttl = await TestRedis.Connection.GetDatabase().KeyTimeToLiveAsync(_scope + ":f");
            Assert.InRange(ttl.Value, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1.5));
            await Task.Delay(2000);
            Assert.Null(await _client.GetStringAsync(_scope + ":f"));
        }

        [Fact]
        public async Task KeyedAndGlobalCachesPrefixScopeAndTypeName()
        {
            // The factory supplies the prefix list. KeyedCache inserts the type name between
            // prefix and key, so "7" becomes scope:CacheItem:7.
            var tenantCache = new KeyedCache(_cache, () => new List<string> { _scope });
            var globalCache = new GlobalCache(_cache);
            await tenantCache.TryAdd(new CacheItem { Name = "t" }, "7");
            await globalCache.TryAdd(new CacheItem { Name = "g" }, _scope);

            Assert.Equal("t", (await _client.GetCacheObjectAsync<CacheItem>(_scope + ":CacheItem:7")).Name);
            Assert.Equal("g", (await _client.GetCacheObjectAsync<CacheItem>("Global:CacheItem:" + _scope)).Name);
            // Because the type name is part of the key, reading "7" as QueueMessage looks up
            // scope:QueueMessage:7 and finds nothing.
            Assert.Null(await tenantCache.Get<QueueMessage>("7"));
            Assert.Equal(4, await tenantCache.AddOrIncrement(4, TimeSpan.FromMinutes(1), "hits"));
            // The counter lands under the type name Int32 and is stored as the string "4".
            Assert.Equal("4", await _client.GetStringAsync(_scope + ":Int32:hits"));
            // This global key does not start with the scope, so it is removed here.
            await globalCache.Remove<CacheItem>(_scope);
        }

        [Fact]
        public async Task CacheAsideFetchesOnlyOnAMiss()
        {
            var fetches = 0;
            // Each real fetch bumps the counter, so an item's Count shows which fetch produced it.
            Func<Task<CacheItem>> fetch = async () => new CacheItem { Name = "fetched", Count = ++fetches };

            // The first call misses and fetches. The second finds the cached item with Count 1, so
            // fetches stays 1.
            Assert.Equal(1, (await _cache.CacheAside(fetch, _scope, "aside")).Count);
            Assert.Equal(1, (await _cache.CacheAside(fetch, _scope, "aside")).Count);
            Assert.Equal(1, fetches);
        }

        [Fact]
        public async Task HashKeysMapFieldsBackAndUpdateAtomically()
        {
            var id = Guid.NewGuid();
            await _cache.SetHashKeyAsync(new CacheItem { Name = "h", Count = 1, State = CacheState.Closed, Id = id, Limit = null }, TimeSpan.FromMinutes(1), _scope, "h");

            // Label has no setter: it is stored with the rest and comes back computed, not set.
            var read = await _cache.GetHashKeyAsync<CacheItem>(_scope, "h");
            Assert.Equal(("h", 1, CacheState.Closed, id, (int?)null, "h1"), (read.Name, read.Count, read.State, read.Id, read.Limit, read.Label));

            // The first dictionary adds to numeric fields (Count 1 + 4 = 5). The second sets
            // fields, parsing "open" into CacheState.Open. Label is then recomputed as "h5".
            var updated = await _cache.UpdateHashKey<CacheItem>(new Dictionary<string, int> { { "Count", 4 } },
                new Dictionary<string, object> { { "State", "open" }, { "Limit", 9 } }, TimeSpan.FromMinutes(1), _scope, "h");
            Assert.Equal((5, CacheState.Open, 9, "h5"), (updated.Count, updated.State, updated.Limit, updated.Label));
            Assert.Null(await _cache.GetHashKeyAsync<CacheItem>(_scope, "missing"));
        }

        [Fact]
        public async Task InterfacesOversizedValuesAndUnreadableEntriesAreRefused()
        {
            // Asking for an interface type is refused with an exception rather than a lookup.
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _cache.Get<IDisposable>(_scope, "i"));

            // With a limit of 10, a 10-character value reads back as null while a 9-character one
            // is returned.
            var smallClient = new RedisCacheClient(new TestRedis(), maxCacheItemLength: 10);
            await smallClient.SetStringAsync(_scope + ":long", "0123456789");
            await smallClient.SetStringAsync(_scope + ":short", "012345678");
            Assert.Null(await smallClient.GetStringAsync(_scope + ":long"));
            Assert.Equal("012345678", await smallClient.GetStringAsync(_scope + ":short"));
            // A stored value that is not a serialized CacheItem reads back as null instead of
            // throwing.
            Assert.Null(await smallClient.GetCacheObjectAsync<CacheItem>(_scope + ":short"));
        }

        [Fact]
        public async Task InMemoryCacheStoresReadsRemovesAndEvictsOverCapacity()
        {
            var config = new TestMemoryConfig();
            using (var cache = new InMemoryCache(config, config))
            {
                await cache.TryAdd(new CacheItem { Name = "m" }, "a", "1");
                await cache.TryAdd(0, "zero");

                Assert.Equal("m", (await cache.Get<CacheItem>("a", "1")).Name);
                Assert.Equal(0, await cache.Get<int>("zero"));
                await cache.Remove<CacheItem>("a", "1");
                Assert.Null(await cache.Get<CacheItem>("a", "1"));
                // The removal message arrives asynchronously, so TryTake waits up to 5 s for it.
                Assert.True(config.Events.TryTake(out var removed, 5000));
                Assert.Equal("Cache item 'a_1' was removed.", removed);
                // A whitespace-only key part throws an ArgumentException.
                await Assert.ThrowsAsync<ArgumentException>(() => cache.Get<CacheItem>("a", " "));
            }

            var small = new TestMemoryConfig { CacheMaximumUnits = 1 };
            using (var cache = new InMemoryCache(small, small))
            {
                await cache.TryAdd("first", "a");
                // With room for one unit, the second entry goes over capacity, and it is "b", the
                // newer one, that is dropped.
                await cache.TryAdd("over", "b");

                Assert.Null(await cache.Get<string>("b"));
                var events = new List<string>();
                // Other messages may arrive first, so events are drained until the eviction
                // message appears or a 5 s wait times out.
                while (!events.Contains("Cache item 'b' was evicted due to capacity.") && small.Events.TryTake(out var message, 5000))
                {
                    events.Add(message);
                }
                Assert.Contains("Cache item 'b' was evicted due to capacity.", events);
            }
        }
    }
}
