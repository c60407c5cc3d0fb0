/*
 * Turns a loosely typed JSON value into a boolean. Real booleans pass through; "1" or "true" give
 * true, "0" or "false" give false, and anything else, including null, gives null.
 */
using Sysato.JsonReaders;
using Moonlit.Utility;

namespace Sysato.AspNetCore.MP.JsonReaders
{
    public class BooleanJsonReader : IJsonReader
    {
        public object GetValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            if (value is bool)
            {
                return value;
            }

            // The check works on the string form, so a numeric 1 read as a long also gives true,
            // while 2 or "yes" falls through to null.
            if (value.ToString() == "1" || StringUtility.EqualsIgnoreCase(value.ToString(), "true", true))
            {
                return true;
            }

            if (value.ToString() == "0" || StringUtility.EqualsIgnoreCase(value.ToString(), "false", true))
            {
                return false;
            }

            return null;
        }
    }
}
