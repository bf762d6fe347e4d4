/*
 * A queue contract with a single AddAsync method whose message type is chosen on each call rather
 * than on the interface.
 */
using System.Threading.Tasks;

namespace AS.Core.Queueing.Interfaces
{
    public interface IRedisQueueHelper
    {
        Task AddAsync<T>(T message);
    }
}
