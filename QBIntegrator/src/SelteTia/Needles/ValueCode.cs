/*
 * Defines a value code: a GUID id, title, description, titles for two reference fields, Active,
 * IsDTF and Immutable flags, and an integer CreditDebit setting.
 */
using System;

namespace SelteTia.Needles
{
    public class ValueCode
    {
        public Guid Id { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Reference1Title { get; set; }
        public string? Reference2Title { get; set; }
        public bool Active { get; set; }
        public bool IsDTF { get; set; }
        public bool Immutable { get; set; }
        public int CreditDebit { get; set; }
    }
}
