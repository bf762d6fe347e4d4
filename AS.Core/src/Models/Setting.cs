/*
 * A keyed, labeled setting value; IsReadOnly and LastModified are nullable, so null means unknown
 * rather than false or a default date.
 */
using System;

namespace AS.Core.Models
{
    public class Setting
    {
        public string Key { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
        public bool? IsReadOnly { get; set; }
        public DateTimeOffset? LastModified { get; set; }
    }
}
