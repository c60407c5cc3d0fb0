/*
 * Converts a JSON value to the member's enum type; null gives null, and any enum value is returned
 * unchanged.
 */
using System;
using Sysato.JsonReaders;

namespace Sysato.AspNetCore.MP.JsonReaders
{
    public class EnumJsonReader : IJsonReader
    {
        private readonly Type _memberType;

        public EnumJsonReader(Type memberType)
        {
            _memberType = memberType;
        }

        public object GetValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            if (value.GetType().IsEnum)
            {
                return value;
            }

            // Any input Convert.ToInt64 accepts works here, such as 2 or "2". A member name like
            // "Red" throws FormatException, and a number with no named member still yields an enum
            // value.
            return Enum.ToObject(_memberType, Convert.ToInt64(value));
        }
    }
}
