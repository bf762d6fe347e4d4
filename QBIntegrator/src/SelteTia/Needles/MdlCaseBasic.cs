/*
 * Describes one case: its identifiers and alternate numbers, status, class and type codes, key
 * dates, title, synopsis and primary staff.
 */
using System;
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class  MdlCaseBasic
    {
        public string?  Id  { get; set; }
        public string?  Docket  { get; set; }
        public string?  CaseStatus  { get; set; }
        public string? ClassCode { get; set; }
        public string? CaseTypeCode { get; set; }
        public int  CaseNumber  { get; set; }
        public string?  AlternateCaseNumber  { get; set; }
        public string?  AlternateCaseNumber1  { get; set; }
        public string?  AlternateCaseNumber2  { get; set; }
        /// <summary>
        /// CaseType and PrimaryStaff are loose string-to-string maps rather than typed models.
        /// </summary>
        public Dictionary<string, string>? CaseType { get; set; }
        /// <summary>
        /// The incident, closed, class and limitation values are typed object, so they can hold any
        /// runtime type, and callers must check that type before using them.
        /// </summary>
        public object?  DateOfIncident  { get; set; }
        public DateTime  DateOpened  { get; set; }
        public object?  DateClosed  { get; set; }
        public DateTime  IntakeDateUtc  { get; set; }
        public object?  Class  { get; set; }
        public object? LimitationDate { get; set; }
        public string? Title { get; set; }
        public string? Synopsis { get; set; }
        public string? LimitationDateText { get; set; }
        public DateTime IntakeDate { get; set; }
        public Dictionary<string, string>? PrimaryStaff { get; set; }
    } 
}
