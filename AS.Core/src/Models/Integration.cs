/*
 * Describes an integration with its display details, activation flag, keys, type and contact;
 * JsonProperties and Tenants are kept as plain strings that this class does not parse.
 */
using System;

namespace AS.Core.Models
{
    public class Integration
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }        
        public Guid Id { get; set; }
        public string InstallDownload { get; set; }
        public string InformationUrl { get; set; }                        
        public bool IsActive { get; set; }
        public string JsonProperties { get; set; }

        public string ValravikOAuthClientKey { get; set; }
        public string ValravikAPIKey { get; set; }
        public IntegrationType IntegrationType { get; set; }
        public string ContactEmail { get; set; }
        public string Tenants { get; set; }

    }


}
