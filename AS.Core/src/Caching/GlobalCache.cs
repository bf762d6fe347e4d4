/*
 * A KeyedCache whose every key begins with the single fixed prefix segment Global.
 */
using System.Collections.Generic;
using AS.Core.Caching.Interfaces;

namespace AS.Core.Caching
{
    public class GlobalCache : KeyedCache, IGlobalCache
    {
        public GlobalCache(ICache cache) : base(cache, () => new List<string> { "Global" })
        {
        }
    }
}
