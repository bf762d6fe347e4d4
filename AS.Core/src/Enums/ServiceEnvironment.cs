using System.ComponentModel;

namespace AS.Core.Enums
{
    /// <summary>
    /// The environment a service runs in; the description is its short name.
    /// </summary>
    public enum ServiceEnvironment
    {
        [Description("dev")]
        Development = 0,

        [Description("staging")]
        Staging = 1,

        [Description("prod")]
        Production = 2
    }
}
