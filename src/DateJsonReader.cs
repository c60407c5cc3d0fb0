/*
 * Reads a date member: null or blank strings give null, other strings go through DateTime.Parse
 * with the current culture, and values that are not strings pass through. A DateTime, parsed or
 * passed, is cut to its date.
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

                return DateTime.Parse(str).Date;
            }

            return value is DateTime date ? date.Date : value;
        }
    }
}
