/*
 * Shape of the firm's time preferences, deserialized by FirmPreferencesHelper from the JSON
 * returned for "firmPreferences/time". It has nested payload classes for case types, staff, named
 * providers, a value code and default info.
 */
using System;
using System.Collections.Generic;
using QBIntegrator.Models.Enums;

namespace QBIntegrator.Models.Valravik.FirmPreferences
{
    public class FirmPreferencesPayload
    {
        /// <summary>
        /// The empty constructor leaves CaseTypes, Staffs and every nested object null until the
        /// JSON supplies them.
        /// </summary>
        public FirmPreferencesPayload()
        {
        }

        public bool ActivateTimeTab { get; set; }
        public List<CaseTypePayload> CaseTypes { get; set; }
        public List<StaffPayload> Staffs { get; set; }
        public decimal TimeIncrement { get; set; }
        public NamePayload DefaultProvider { get; set; }
        public NamePayload TrustProvider { get; set; }
        public ValueCodePayload DefaultValueCode { get; set; }
        public bool EnableLedesBilling { get; set; }
        public string LedesFirmId { get; set; }
        public bool EnableTrustRequest { get; set; }
        public bool RequireInvoicingApproval { get; set; }
        public bool DisplayDurationAsDecimal { get; set; }
        public DefaultInfoPayload DefaultInfo { get; set; }
    }

    public class DefaultInfoPayload
    {
        /// <summary>
        /// Holds one enum setting under the nested DefaultInfo object.
        /// </summary>
        public DefaultCaseNumberType DefaultCaseNumberType { get; set; }
    }

    public class StaffPayload
    {
        public Guid Id { get; set; }
        public string StaffCode { get; set; }
    }

    public class CaseTypePayload
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Header { get; set; }
        public bool TrackTime { get; set; }
    }

    /// <summary>
    /// Named reference by id with a last-first display name and an IsPerson flag, used for both
    /// DefaultProvider and TrustProvider.
    /// </summary>
    public class NamePayload
    {
        public Guid Id { get; set; }
        public string LastFirstFullName { get; set; }
        public bool IsPerson { get; set; }
    }

    /// <summary>
    /// Value code reference by id with its title and description, used for DefaultValueCode.
    /// </summary>
    public class ValueCodePayload
    {
        public Guid Id { get; set; }
        public string ValueCodeTitle { get; set; }
        public string ValueCodeDescription { get; set; }
    }
}
