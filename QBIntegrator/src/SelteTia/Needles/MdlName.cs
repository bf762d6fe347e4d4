/*
 * Models for a name and its contact data. MdlName holds identity fields plus lists of MdlAddress,
 * MdlEmail and MdlPhone. MdlNameUpdate wraps one MdlName as the body that
 * ValravikApiNameTransaction.UpdateName serializes. MdlPrefix is the element type of
 * Common.NeedleNamePrefixes, and MdlPhone lists are what the phone helpers in Common take. No list
 * has an initializer, so lists absent from the JSON stay null.
 */
using System;
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlPhone
    {
        public string Id { get;  set; }
        public string Extension { get; set; }
        public string FormatNumber { get;  set; }
        public string Number { get;  set; }
        public bool OkToCall { get;  set; }
        public int SortOrder { get;  set; }
        public string Title { get; set; }

    }

    public class MdlEmail
    {
        public string Id { get; set; }
        public string Account { get; set; }
        /// <summary>
        /// AccountType and Type share an enum, and OnlineAccountCategory and Category both describe
        /// a category. Each is a separate property, and nothing here keeps the pairs in step.
        /// </summary>
        public OnlineAccountType AccountType { get; set; }

        
        public MdlOnlineAccountCategory OnlineAccountCategory { get; set; }
        public int SortOrder { get; set; }

        public string Category { get; set; }
        public OnlineAccountType Type { get; set; }
    }

    /// <summary>
    /// web pages, social media, etc
    /// </summary>
    public class MdlOnlineAccountCategory
    {
        public string Id { get; set; }
        public bool Active { get; set; }
        public string Title { get; set; }
        public string UrlAddress { get; set; }
        public string ToStringResult { get; set; }
    }

    /// <summary>
    /// Holds a list of the MdlNameExternalLink records defined alongside QBLinkType.
    /// </summary>
    public class MdlNameLink
    {

        public List<MdlNameExternalLink> NameExternalLinks { get; set; }
    }



    public class MdlName
    {
        public string Id { get; set; }

        public string PrefixId { get; set; }

        /// <summary>
        /// These explicit null initializers, like IsPerson = false below, equal the language
        /// defaults and change nothing.
        /// </summary>
        public string FirstName { get; set; } = null;
        public string MiddleName { get; set; } = null;

        public string LastName { get; set; }

        public string SuffixId { get; set; }
        public string AKAFirstName { get; set; }

        public string AKALastName { get; set; }

        /// <summary>
        /// This allows us to know the name of the company when putting new records into quickbooks
        /// </summary>
        public string AKACompanyName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public DateTime? DateOfDeath { get; set; }

        public string IdCode { get; set; }

        public string SSN { get; set; }

        public string FIN { get; set; }

        public bool IsPerson { get; set; } = false;
        public bool Deceased { get; set; }

        public int Gender { get; set; }

        public int PcLawClientNumber { get; set; }

        public int ReferenceID { get; set; }

        public string WebLogon { get; set; }

        public string WebPassword { get; set; }

        public List<MdlAddress> Addresses { get; set; }

        public List<MdlEmail> OnlineAccounts { get; set; }
        public List<MdlPhone> Phones { get; set; }

        public string BarNumber { get; set; }
        public string Image { get; set; }

    }



    public class MdlNameUpdate
    {

        /// <summary>
        /// With default serializer settings this produces a body of the form {"Name": {...}}, not a
        /// bare name object.
        /// </summary>
        public MdlName Name { get; set; }

    }

    public class MdlPrefix
    {
        public string Id { get; set; }
        public bool Active { get; set; }

        public string Title { get; set; }
        public string ToStringResult { get; set; }
    }
}
