/*
 * Checks for a GUID in 8-4-4-4-12 hex form with hyphens; because the whole pattern is optional, an
 * empty string also matches.
 */
using System.Text.RegularExpressions;

namespace DesktopiCalendar.Core
{
    public class Regexes
    {
        public const string HEX_REG = "[0-9a-fA-F]";

        public const string GUID_REG = "^([0-9a-fA-F]{8}(-[0-9a-fA-F]{4}){3}-[0-9a-fA-F]{12})?$";

        public static bool IsGUID(string value)
        {
            Regex reg = new Regex(GUID_REG);
            var match = reg.Match(value);
            return match.Success;
        }
    }
}
