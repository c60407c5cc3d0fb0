/*
 * Reads a TimeSpan from JSON: null or blank strings give null, other strings go through
 * TimeSpan.Parse, and values that are not strings are returned as they are.
 */
using System;
using Sysato.JsonReaders;

namespace Sysato.AspNetCore.MP
{
    public class TimeSpanJsonReader : IJsonReader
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

                // For example, "01:30:00" gives ninety minutes, while an unparsable string throws
                // FormatException.
                return TimeSpan.Parse(str);
            }

            return value;
        }
    }
}
