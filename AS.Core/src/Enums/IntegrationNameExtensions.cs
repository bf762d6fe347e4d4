/*
 * Returns the text of a ServiceEnvironment member's Description attribute, read by reflection from
 * the enum field of that name, or an empty string when it has none.
 */
namespace AS.Core.Enums
{
    using System.ComponentModel;

    public static class IntegrationNameExtensions
    {
        public static string ToDescriptionString(this ServiceEnvironment val)
        {
            var attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }
    }
}
