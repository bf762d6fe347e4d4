namespace AS.Core.Caching.Interfaces;

/// <summary>
/// A cache shared by all tenants.
/// </summary>
public interface IGlobalCache : ICache
{
}
