/*
 * Names the eight services whose URLs IValravikUrlHelper resolves, with implicit values 0 to 7 in
 * declaration order.
 */
namespace AS.Core.ValravikAccess
{
    public enum ValravikUrlType
    {
        Tenant,

        Reports,

        Auth,

        Relevance,

        DocAssembly,

        IDaaS,

        ScheduledJobs,

        Proxy
    }
}
