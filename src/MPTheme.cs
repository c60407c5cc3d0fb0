/*
 * Defines the mp theme: its name, a value formatter factory, and per-member JSON readers chosen
 * from the member's type. These readers turn loosely typed client input into booleans, time spans,
 * dates or enums.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Sysato.JsonReaders;
using Sysato.AspNetCore.MP.JsonReaders;
using Sysato.AspNetCore.Thematization;
using Moonlit.Formatting;

namespace Sysato.AspNetCore.MP
{
    public class MPTheme : Theme
    {
        /// <summary>
        /// A new factory is returned on each call.
        /// </summary>
        public override IValueFormatterFactory CrateValueFormatterFactory()
        {
            return new ValueFormatterFactory();
        }

        public override string Name => "mp";

        public override IJsonReader GetJsonReader(MemberInfo member)
        {
            Type memberType = GetMemberInfoType(member);
            // Unwrapping nullable types lets one check cover both forms; for example, bool? is
            // tested as bool.
            memberType = Nullable.GetUnderlyingType(memberType) ?? memberType;

            if (memberType == typeof(bool) || memberType == typeof(bool?))
            {
                return new BooleanJsonReader();
            }

            if (memberType == typeof(TimeSpan) || memberType == typeof(TimeSpan?))
            {
                return new TimeSpanJsonReader();
            }

            //datetime special deserialize
            if (memberType == typeof(DateTime) || memberType == typeof(DateTime?))
            {
                // A DataType of Date selects the date reader; any other DataType, or none, falls
                // through to the date-time reader.
                var dataTypeAttribute = member.GetCustomAttribute<DataTypeAttribute>();

                if (dataTypeAttribute?.DataType == DataType.Date)
                {
                    return new DateJsonReader();
                }

                return new DateTimeJsonReader();
            }


            if (memberType.IsEnum)
            {
                // The reader keeps the unwrapped enum type, so a MyEnum? member converts to
                // MyEnum.
                return new EnumJsonReader(memberType);
            }

            // Members of any other type get no reader.
            return null;
        }

        private Type GetMemberInfoType(MemberInfo member)
        {
            // Any member other than a field or property yields null, and
            // Nullable.GetUnderlyingType then throws ArgumentNullException, so GetJsonReader
            // accepts only fields and properties.
            switch (member.MemberType)
            {
                case MemberTypes.Field:
                    return ((FieldInfo) member).FieldType;
                case MemberTypes.Property:
                    return ((PropertyInfo) member).PropertyType;
                default:
                    return null;
            }
        }
    }
}
