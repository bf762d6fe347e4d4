/*
 * Contract for writing a plain message as a logged event.
 */
namespace AS.Core.Interfaces;

public interface IAppInsightsLogger
{
    void LogEvent(string message);
}
