/*
 * Stores and reads values in one Redis database through StackExchange.Redis: strings and
 * JSON-serialized objects as plain keys, counters through a Lua script, and objects as hashes with
 * one field per public property. Every public method gets the database from the connection factory
 * and runs its Redis call inside ExecuteWithTracking, which times it and reports the method name
 * with UTC start and end to the optional interceptor. Hash reads and the scripted hash update
 * share MapToModel to turn string fields back into typed properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using AS.Core.Caching.Interfaces;
using AS.Core.Redis;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace AS.Core.Caching;

public sealed class RedisCacheClient : IRedisCacheClient
{
    private readonly IRedisConnectionFactory redisConnectionFactory;
    /// <summary>
    /// Database index passed to GetDatabase and to the key scan in
    /// RemoveCachedObjectsByPatternAsync.
    /// </summary>
    private readonly short _dbNum;
    /// <summary>
    /// Writes whose string length reaches this value are skipped without error; the length counts
    /// characters, not bytes.
    /// </summary>
    private readonly int _maxCacheItemLength;
    /// <summary>
    /// May be null, in which case ExecuteWithTracking skips reporting.
    /// </summary>
    private readonly IRedisInterceptor? _redisInterceptor;

    public RedisCacheClient(
        IRedisConnectionFactory redisConnectionFactory,
        short dbNum = 0,
        int maxCacheItemLength = 10240000, // 10MB in Redis
        IRedisInterceptor redisInterceptor = null!)
    {
        this.redisConnectionFactory = redisConnectionFactory;
        _dbNum = dbNum;
        _maxCacheItemLength = maxCacheItemLength;
        _redisInterceptor = redisInterceptor;
    }

    /// <summary>
    /// Asks the factory for the multiplexer on every access rather than holding one here.
    /// </summary>
    private ConnectionMultiplexer Connection => redisConnectionFactory.GetConnection();

    // Set String Async

    public async Task SetStringAsync(string key, string value)
    {
        // Writes only when the value is null or shorter than the limit; with the default 10240000,
        // a 10240000-character string is not stored. FireAndForget means the call does not wait
        // for the server's reply, so a failed write is not reported to the caller.
        if (value == null || value.Length < _maxCacheItemLength)
        {
            var cache = GetDatabaseInstance();
            await ExecuteWithTracking(
                 nameof(cache.StringSetAsync),
                 async () => await cache.StringSetAsync(key, value, null, When.Always, CommandFlags.FireAndForget));
        }
    }

    public async Task SetCacheObjectAsync<T>(string key, T value, TimeSpan? expiryTime = null)
    {
        var cache = GetDatabaseInstance();
        // The length limit applies to the JSON text; a null expiryTime stores the key with no
        // expiry.
        string data = SerializeObject(value);
        if (data == null || data.Length < _maxCacheItemLength)
        {
            await ExecuteWithTracking(
                nameof(cache.StringSetAsync),
                async () => await cache.StringSetAsync(key, data, expiryTime, When.Always, CommandFlags.FireAndForget));
        }
    }

    public async Task SetCacheObjectAsync<T>(string key, T value, int expiryMinutes)
    {
        var cache = GetDatabaseInstance();
        // Whole minutes only: 90 gives a TimeSpan of 1 hour 30 minutes.
        TimeSpan timeToLiveSpan = new(0, expiryMinutes, 0);
        string data = SerializeObject(value);
        if (data == null || data.Length < _maxCacheItemLength)
        {
            await ExecuteWithTracking(
                nameof(cache.StringSetAsync),
                async () => await cache.StringSetAsync(key, data, timeToLiveSpan, When.Always, CommandFlags.FireAndForget));
        }
    }

    public async Task<long> SetOrIncrementAsync(string key, long incrementBy, TimeSpan? expiryTime = null)
    {
        var cache = GetDatabaseInstance();

        // The Lua script runs atomically on the server, so the existence check and the SET or
        // INCRBY cannot interleave with another client. Example: with the key absent, incrementBy
        // 5 returns 5 and a second call returns 10. A positive expiry is reapplied on every call,
        // so the countdown restarts with each increment.
        return await ExecuteWithTracking(
            nameof(SetOrIncrementAsync),
            async () =>
            {
                string script = @"
                    local newValue

                    if redis.call('EXISTS', KEYS[1]) == 0 then
                        -- Key does not exist: set initial value
                        redis.call('SET', KEYS[1], ARGV[1])
                        newValue = tonumber(ARGV[1])
                    else
                        -- Key exists: increment the value
                        newValue = redis.call('INCRBY', KEYS[1], ARGV[1])
                    end

                    -- Set expiration if greater than 0
                    if tonumber(ARGV[2]) > 0 then
                        redis.call('PEXPIRE', KEYS[1], ARGV[2])
                    end

                    -- Return the new value
                    return newValue";

                // The expiry is passed in whole milliseconds (PEXPIRE takes integers only), rounded
                // up; 0 means no expiry, so a TimeSpan.Zero or a null expiryTime leaves any
                // existing TTL in place.
                return (long)await cache.ScriptEvaluateAsync(
                    script,
                    new RedisKey[] { key },
                    new RedisValue[] { incrementBy, (long)Math.Ceiling(expiryTime?.TotalMilliseconds ?? 0) });
            });
    }

    public async Task<string> GetStringAsync(string key)
    {
        var cache = GetDatabaseInstance();
        // A missing key comes back as a null string.
        return await ExecuteWithTracking(
            nameof(cache.StringGetAsync),
            async () => await cache.StringGetAsync(key));
    }

    // Get object from cache

    public async Task<T> GetCacheObjectAsync<T>(string key)
    {
        T objectToReturn = default;

        // Any exception, from the connection or from JSON deserialization, is swallowed and the
        // default of T returned, so a failure looks the same as a miss.
        try
        {
            var cache = GetDatabaseInstance();
            var cacheValue = await ExecuteWithTracking(
                nameof(cache.StringGetAsync),
                async () => await cache.StringGetAsync(key));

            // Empty or whitespace-only values are also treated as a miss.
            if (!string.IsNullOrWhiteSpace(cacheValue))
            {
                objectToReturn = DeserializeObject<T>(cacheValue);
            }

            return objectToReturn;
        }
        catch
        {
            return objectToReturn;
        }
    }

    // Remove Cache Item
    public async Task<bool> RemoveCacheObjectAsync(string key)
    {
        var cache = GetDatabaseInstance();

        return await ExecuteWithTracking(
            nameof(cache.KeyDeleteAsync),
            async () => await cache.KeyDeleteAsync(key));
    }

    // Removes cached items by matching the pattern
    [Obsolete("This method is not performant at scale.")]
    public async Task RemoveCachedObjectsByPatternAsync(string pattern)
    {
        var cache = GetDatabaseInstance();
        // Walks every endpoint, lists the keys in _dbNum that match the pattern and deletes them
        // one command at a time; the tracked duration covers the whole loop. The lambda returns
        // Task.CompletedTask only to give ExecuteWithTracking a result.
        await ExecuteWithTracking(
            nameof(RemoveCachedObjectsByPatternAsync),
            async () =>
            {
                foreach (var ep in Connection.GetEndPoints())
                {
                    var server = Connection.GetServer(ep);
                    foreach (var key in server.Keys(_dbNum, pattern))
                    {
                        await cache.KeyDeleteAsync(key);
                    }
                }

                return Task.CompletedTask;
            });
    }

    public async Task SetHashKeyAsync<T>(string key, T obj, TimeSpan? expiration = null)
    {
        if (obj == null)
        {
            throw new ArgumentNullException(nameof(obj));
        }

        // Each public readable property becomes a field holding its ToString text, and a null
        // property becomes an empty string. Fields already in the hash but not on T are left as
        // they are.
        var cache = GetDatabaseInstance();
        // Map the object's properties to an array of HashEntry objects
        var entries = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead)
            .Select(p => new HashEntry(p.Name, p.GetValue(obj)?.ToString() ?? ""))
            .ToArray();

        // HashSetAsync and KeyExpireAsync are two separate commands; without a positive expiration
        // any existing TTL on the key stays.
        await ExecuteWithTracking(
            nameof(SetHashKeyAsync),
            async () =>
            {
                // Add entries to the hash in Redis
                await cache.HashSetAsync(key, entries);

                // Apply expiration if specified
                if (expiration.HasValue && expiration.Value.TotalSeconds > 0)
                {
                    await cache.KeyExpireAsync(key, expiration);
                }

                return Task.CompletedTask;
            });
    }

    public async Task<T?> GetHashKeyAsync<T>(string key)
        where T : new()
    {
        var cache = GetDatabaseInstance();

        // Retrieve all hash entries directly
        var hashEntries = await ExecuteWithTracking(
            nameof(GetHashKeyAsync),
            async () => await cache.HashGetAllAsync(key));

        // A missing key and an empty hash both yield no entries, so both give default.
        if (hashEntries.Length == 0)
        {
            return default; // Return default (null for reference types, default for value types)
        }

        // Convert hash entries to a strongly-typed model
        var dictionary = hashEntries.ToDictionary(
            entry => entry.Name.ToString(),
            entry => entry.Value.ToString());

        return MapToModel<T>(dictionary);
    }

    public async Task<T> UpdateHashKey<T>(
        string key,
        Dictionary<string, int> increments,
        Dictionary<string, object> updates,
        TimeSpan? expiration)
        where T : new()
    {
        var cache = GetDatabaseInstance();

        var includeExpiration = expiration.HasValue && expiration!.Value.TotalSeconds > 0;
        // Script lines and ARGV slots come from the same dictionaries in the same order: increment
        // values, then update values, then the expiration. Example: increments {Count: 2}, updates
        // {Status: "Done"} and 60 s give ARGV [2, "Done", 60], with HINCRBY Count by ARGV[1], HSET
        // Status to ARGV[2] and EXPIRE by ARGV[3].
        var script = GenerateDynamicLuaScript(increments.Keys, updates.Keys, includeExpiration);
        var args = increments.Values.Select(field => (RedisValue)field).ToList();
        // Update values are sent as text via Convert.ToString, so a null becomes an empty string.
        args.AddRange(updates.Values
            .Select(Convert.ToString)
            .Select(x => (RedisValue)x));
        if (includeExpiration)
        {
            // Truncated to whole seconds: 90.9 seconds is sent as 90.
            args.Add((int)expiration!.Value.TotalSeconds);
        }

        // The script ends with HGETALL, so the result is the whole hash after the changes, not
        // only the touched fields.
        var updatedEntries = await ExecuteWithTracking(
            nameof(UpdateHashKey),
            async () => await cache.ScriptEvaluateAsync(
                script,
                new RedisKey[] { key },
                args.ToArray()));

        var hashEntries = ParseHashEntries((RedisResult[])updatedEntries);
        return MapToModel<T>(hashEntries);
    }

    // Gets a database instance
    private IDatabase GetDatabaseInstance()
    {
        return Connection.GetDatabase(_dbNum);
    }

    /// <summary>
    /// Times the call in UTC and reports it once the result is ready, so the interceptor's own time
    /// is not measured. If logic throws, the exception propagates and nothing is reported.
    /// </summary>
    private async Task<T> ExecuteWithTracking<T>(string method, Func<Task<T>> logic)
    {
        var start = DateTime.UtcNow;
        var result = await logic();
        var end = DateTime.UtcNow;
        if (_redisInterceptor is not null)
        {
            await _redisInterceptor.TrackCall(method, start, end);
        }

        return result;
    }

    // Serialize Object
    private static string SerializeObject<T>(T data) => JsonConvert.SerializeObject(data, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

    // Deserialize Object
    private static T DeserializeObject<T>(string data) => JsonConvert.DeserializeObject<T>(data);

    /// <summary>
    /// Field names are written into the script text as escaped single-quoted Lua literals, while
    /// values travel as ARGV. argIndex carries on across both loops and into the expiration line,
    /// matching the order in which UpdateHashKey builds its arguments.
    /// </summary>
    private static string GenerateDynamicLuaScript(
        IEnumerable<string> incrementFields,
        IEnumerable<string> updateFields,
        bool includeExpiration)
    {
        var sb = new StringBuilder();
        var argIndex = 1; // Start indexing at 1 for Lua (1-based index)

        // Generate dynamic lines for incrementFields
        foreach (var field in incrementFields)
        {
            sb.AppendLine($"redis.call('HINCRBY', KEYS[1], '{EscapeLuaString(field)}', ARGV[{argIndex}])");
            argIndex++;
        }

        // Generate dynamic lines for updateFields
        foreach (var field in updateFields)
        {
            sb.AppendLine($"redis.call('HSET', KEYS[1], '{EscapeLuaString(field)}', ARGV[{argIndex}])");
            argIndex++;
        }

        // Add the expiration argument if needed
        if (includeExpiration)
        {
            sb.AppendLine($"redis.call('EXPIRE', KEYS[1], ARGV[{argIndex}])");
        }

        // Return the updated values
        sb.AppendLine("return redis.call('HGETALL', KEYS[1])");

        return sb.ToString();
    }

    /// <summary>
    /// Backslashes are doubled first so the ones added for quotes and line breaks are not doubled
    /// again: a'b becomes a\'b.
    /// </summary>
    private static string EscapeLuaString(string value) =>
        value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");

    /// <summary>
    /// HGETALL returns a flat array of name, value, name, value, and each pair at i and i+1 becomes
    /// one entry.
    /// </summary>
    private static Dictionary<string, string> ParseHashEntries(RedisResult[] hashEntries)
    {
        var result = new Dictionary<string, string>();

        // Redis HGETALL returns key-value pairs interleaved
        for (int i = 0; i < hashEntries.Length; i += 2)
        {
            string key = (string)hashEntries[i];
            string value = (string)hashEntries[i + 1];
            result[key] = value;
        }

        return result;
    }

    /// <summary>
    /// Properties that are absent from the hash, or have no setter, keep the value set by the
    /// constructor. An empty string sets nullable properties to null and leaves others unchanged.
    /// </summary>
    private static T MapToModel<T>(Dictionary<string, string> hash)
        where T : new()
    {
        T obj = new();
        // Enums are parsed case-insensitively, Guids with Guid.Parse, and other types with
        // Convert.ChangeType against the underlying type of a Nullable<T>, so an int? property
        // reading "5" becomes 5.
        var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        foreach (var property in properties)
        {
            if (property.CanWrite && hash.TryGetValue(property.Name, out var value))
            {
                Type targetType =
                    Nullable.GetUnderlyingType(property.PropertyType) ??
                    property.PropertyType;

                // Example: a string property written as null is stored as an empty string and, not
                // being Nullable<T>, comes back with whatever the constructor set.
                if (string.IsNullOrEmpty(value))
                {
                    // If the target type is nullable, default is null
                    if (Nullable.GetUnderlyingType(property.PropertyType) != null)
                    {
                        property.SetValue(obj, null);
                    }

                    continue;
                }

                try
                {
                    if (targetType.IsEnum)
                    {
                        // Parse the string to the enum type
                        object enumValue = Enum.Parse(targetType, value, ignoreCase: true);
                        property.SetValue(obj, enumValue);
                    }
                    else if (targetType == typeof(Guid))
                    {
                        Guid guidValue = Guid.Parse(value);
                        property.SetValue(obj, guidValue);
                    }
                    else
                    {
                        // Handle other types, including nullable ones
                        var convertedValue = Convert.ChangeType(value, targetType);
                        property.SetValue(obj, convertedValue);
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(
                        $"Failed to map property '{property.Name}' with value '{value}' to type '{targetType.Name}'.",
                        ex);
                }
            }
        }

        return obj;
    }
}
