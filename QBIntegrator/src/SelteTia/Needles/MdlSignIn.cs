/*
 * MdlSignIn keeps a sign-in response's result and metadata as untyped maps. MdlSigninRequest
 * describes a pending sign-in step with a status, message, deadline and list of fragments.
 */
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlSignIn
    {
        public Dictionary<string, object>? result { get; set; }
         public Dictionary<string, object>? metadata { get; set; }
    }
    public class MdlSigninRequest
    {
        public string? Status { get; set; }
        public string? Message { get; set; }
        public string? Deadline { get; set; }
        public List<string>? Fragments { get; set; }
    }
}
