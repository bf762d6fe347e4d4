/*
 * Contract for getting, updating and unlinking name links, with each call returning a
 * NeedleAPIResponse.
 */
namespace SelteTia.Needles
{
    public interface IValravikApiNameTransaction
    {
        NeedleAPIResponse GetNameLink(string listId, bool isCustomer);
        NeedleAPIResponse UpdateName(MdlNameUpdate updateName, string ListId, string qbCompanyName);
        NeedleAPIResponse UnlinkName(string nameLinkId);
    }
}
