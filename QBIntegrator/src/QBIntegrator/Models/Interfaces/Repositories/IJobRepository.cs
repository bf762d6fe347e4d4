/*
 * Contract to get a QuickBooks job by name or add a new one.
 */
using QBIntegrator.Models.Quickbooks;

namespace QBIntegrator.Models.Interfaces.Repositories
{
    public interface IJobRepository
    {
        QBJob GetQbJob(string name);
        QBJob AddJob(QBJob job);
    }
}
