/*
 * Creates an IValravikUrlHelper scoped to the given tenant ID.
 */
namespace AS.Core.ValravikAccess
{
    public interface IValravikUrlHelperFactory
    {
        IValravikUrlHelper GetValravikUrlHelper(string tenantId);
    }
}
