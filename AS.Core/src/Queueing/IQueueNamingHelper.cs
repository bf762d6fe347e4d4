/*
 * Maps a logical queue name both to its Redis queue name and to its subscriber channel name.
 */
namespace AS.Core.Queueing
{
    public interface IQueueNamingHelper
    {
        string GetRedisQueueName(string queueName);

        string GetSubscriberChannel(string queueName);
    }
}
