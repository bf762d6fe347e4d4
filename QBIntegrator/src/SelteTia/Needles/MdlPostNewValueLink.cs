/*
 * Wraps a list of value external links in a single object.
 */
using System.Collections.Generic;

namespace SelteTia.Needles
{
    public class MdlPostNewValueLink
    {
        public List<MdlValueExternalLink>? valueExternalLinks { get; set; }
    }
}
