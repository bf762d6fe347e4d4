/*
 * Holds one party: name parts and alternate names, identity numbers, birth and death dates,
 * contact details, addresses, phones, online accounts, linked parties and several stored forms of
 * the full name. Only NameExternalLink is created in the constructor, so every other collection
 * stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlParty
    {
        /// <summary>
        /// Starting NameExternalLink as an empty list lets callers add to it or enumerate it on a
        /// new instance without a null check, which matches its non-nullable type.
        /// </summary>
        public MdlParty()
        {
            NameExternalLink = new List<MdlNameExternalLink>();
        }

        public string? Id { get; set; }
        public Dictionary<string, object>? Provider { get; set; }
        public string? Suffix { get; set; }
        public bool  ShowSuffixWithPrefix  { get; set; }
        public string? Prefix { get; set; }
        public string? AKAFirstName { get; set; }
        public string? AKALastName { get; set; }
        public int  ReferenceID  { get; set; }
        public string? FirstName { get; set; }
        public string? MiddleName { get; set; }
        public string? LastName { get; set; }
        public bool  IsPerson  { get; set; }
        public string? SSN { get; set; }
        public string? FIN { get; set; }
        public bool  HasAMinorParty  { get; set; }

        public bool Deceased { get; set; }
        public string? FullNameWithDeceasedMinor { get; set; }
        public MdlAddress? DefaultAddress { get; set; }
        public List<Dictionary<string, object>>? Parties { get; set; }
        public Dictionary<string, string>? PrefixEntity { get; set; }
        public Dictionary<string, string>? SuffixEntity { get; set; }
        public string? AKACompanyName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public DateTime? DateOfDeath { get; set; }
        public Dictionary<string, string>? IdCode { get; set; }
        public string? IdCodeName { get; set; }
        public string? FirstPhoneFormatNumber { get; set; }
        public string? FirstEmailAccount { get; set; }
        public string? BusinessEmailAccount { get; set; }
        public string? PersonalEmailAccount { get; set; }
        /// <summary>
        /// City, State, ZipCode, Address1 and Address2 sit beside DefaultAddress and Addresses, so
        /// the same address can appear both as flat fields and as structured objects.
        /// </summary>
        public string? City { get; set; }
        public string? State { get; set; }
        public string? ZipCode { get; set; }
        public string? Address1 { get; set; }
        public string? Address2 { get; set; }
        /// <summary>
        /// MinorPartyCount is a count and HasAMinorParty is a flag; nothing here keeps the two in
        /// step.
        /// </summary>
        public int MinorPartyCount { get; set; }
        /// <summary>
        /// FullName, NameLastFirstMiddle, LastFirstFullName, LastFirstName and FullNameFirstLast
        /// are stored strings, not built from the name parts, so each one holds only what was last
        /// set.
        /// </summary>
        public string? FullName { get; set; }
        public string? NameLastFirstMiddle { get; set; }
        public List<MdlAddress>? Addresses { get; set; }
        public List<MdlNameExternalLink> NameExternalLink { get; set; }
        public string? BarNumber { get; set; }
        public int  Gender  { get; set; }
        public List<Dictionary<string, object>>? OnlineAccounts { get; set; }
        public List<MdlPhone>? Phones { get; set; }
        public string? LastFirstFullName { get; set; }
        public string? LastFirstName { get; set; }
        public string? FullNameFirstLast { get; set; }
    }
}
