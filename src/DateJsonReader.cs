/*
 * Reads a date member: null or blank strings give null, other strings go through DateTime.Parse
 * with the current culture, and values that are not strings pass through.
 */
using System;
using Sysato.JsonReaders;

namespace Sysato.AspNetCore.MP
{
    public class DateJsonReader : IJsonReader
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

                // Any time of day in the string is kept; the value is not cut to midnight.
                return DateTime.Parse(str);
            }

            return value;
        }
    }
}
