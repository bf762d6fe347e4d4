namespace QBIntegrator.Models.Interfaces.OrchestrationHelpers
{
    /// <summary>
    /// Name linking: the vendor, customer and name-link handling of the base orchestration.
    /// </summary>
    public interface INameOrchestrationHelper : IBaseOrchestrationHelper
    {
    }
}
