/*
 * Reads a date-time member: null or blank strings give null, other strings are parsed with
 * DateTime.Parse under the current culture, and other values pass through.
 */
using System;
using Sysato.JsonReaders;

namespace Sysato.AspNetCore.MP
{
    public class DateTimeJsonReader : IJsonReader
    {
        public object GetValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            if (value is string str)
            {
                if (string.IsNullOrWhiteSpace(str))
                {
                    return null;
                }

                // An unparsable string throws FormatException rather than yielding null.
                return DateTime.Parse(str);
            }

            return value;
        }
    }
}
