/*
 * Plain data holder for one grid row: the name's parts, phone and email, a type, two link strings
 * and an attached NameItemSearchModel. It contains no logic.
 */
using QBIntegrator.Models.Valravik.Search;
using System;

namespace QBIntegrator.Models.Valravik.Names
{
    /// <summary>
    /// One row of the name-linking grid.
    /// </summary>
    public class NameLinkGridVm : IdBaseModel
    {
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Type { get; set; }
        public string Link { get; set; }
        public string AddLink { get; set; }
        public NameItemSearchModel NameItemSearchModel { get; set; }
    }
}
