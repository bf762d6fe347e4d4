/*
 * Carries the identifiers for an external login; IntegrationId may be absent, and LoginLocation is
 * ThirdParty unless set.
 */
using AS.Core.Enums;
using System;

namespace AS.Core.Models
{
    public class ExternalUserLoginModel
    {
        public Guid Apikey { get; set; }
        public Guid IntakeFirmId { get; set; }
        public Guid? IntegrationId { get; set; }
        public LoginLocation LoginLocation { get; set; } = LoginLocation.ThirdParty;
    }
}
