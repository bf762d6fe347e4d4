/*
 * Declares a lookup of a QBJob by name and the adding of a new QBJob.
 */
using QBIntegrator.Models;

namespace QBIntegrator.AccountingClient
{
    public interface IJobRepository
    {
        QBJob GetQbJob(string name);
        QBJob AddJob(QBJob job);
    }
}
