/*
 * Contract with a single parameterless call that enables the integration.
 */
namespace QBIntegrator.Models.Interfaces.Helpers
{
    public interface IIntegrationHelper
    {
        void EnableIntegration();
    }
}
