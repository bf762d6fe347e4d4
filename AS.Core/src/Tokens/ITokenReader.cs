/*
 * Reads values from a single access token: whether a module flag is set, the expiry, the firm and
 * staff IDs, the staff time zone and the tenant ID.
 */
using System;

namespace AS.Core.Tokens
{
    public interface ITokenReader
    {
        bool HasModuleFlag(string moduleName);

        DateTime GetExpiration();

        Guid GetFirmId();

        Guid GetStaffId();

        string GetStaffTimeZone();

        string GetTenantId();
    }
}
