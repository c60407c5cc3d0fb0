/*
 * Tests each JSON reader on raw values, and checks that MPTheme picks a reader from a member's
 * type, nullable or not, and from its DataType attribute.
 */
using System.ComponentModel.DataAnnotations;
using Sysato.AspNetCore.MP.JsonReaders;

namespace Sysato.AspNetCore.MP.Tests;

public class JsonReaderTests
{
    /// <summary>
    /// Text is trimmed and compared ignoring case, "0" reads false and a long 1 reads true. An
    /// unrecognized word gives null rather than an error.
    /// </summary>
    [Theory]
    [InlineData(null, null)]
    [InlineData(true, true)]
    [InlineData("0", false)]
    [InlineData("FALSE", false)]
    [InlineData(" True ", true)]
    [InlineData(1L, true)]
    [InlineData("yes", null)]
    public void Boolean_reader(object input, object expected)
    {
        Assert.Equal(expected, new BooleanJsonReader().GetValue(input));
    }

    /// <summary>
    /// Numbers, as text or as long, are taken as the enum's underlying value: 2 is Tuesday.
    /// </summary>
    [Theory]
    [InlineData(null, null)]
    [InlineData("2", DayOfWeek.Tuesday)]
    [InlineData(2L, DayOfWeek.Tuesday)]
    [InlineData(DayOfWeek.Friday, DayOfWeek.Friday)]
    public void Enum_reader(object input, object expected)
    {
        Assert.Equal(expected, new EnumJsonReader(typeof(DayOfWeek)).GetValue(input));
    }

    /// <summary>
    /// DateJsonReader drops the time of day, so the 10:00 input is expected back at midnight.
    /// </summary>
    public static TheoryData<Type, string, object> TextReaders => new()
    {
        { typeof(DateJsonReader), "2024-02-03 10:00", new DateTime(2024, 2, 3) },
        { typeof(DateTimeJsonReader), "2024-02-03 04:05:06", new DateTime(2024, 2, 3, 4, 5, 6) },
        { typeof(TimeSpanJsonReader), "01:30:00", TimeSpan.FromMinutes(90) },
    };

    [Theory]
    [MemberData(nameof(TextReaders))]
    public void Text_readers_parse_text_and_pass_the_rest(Type readerType, string text, object expected)
    {
        var reader = (Sysato.JsonReaders.IJsonReader)Activator.CreateInstance(readerType);

        // Each text reader should give null for null or blank text, return non-strings unchanged,
        // and throw FormatException on unparseable text.
        Assert.Null(reader.GetValue(null));
        Assert.Null(reader.GetValue(" "));
        Assert.Equal(42L, reader.GetValue(42L));
        Assert.Equal(expected, reader.GetValue(text));
        Assert.Throws<FormatException>(() => reader.GetValue("not a value"));
    }

    public class ThemeModel
    {
        /// <summary>
        /// A field rather than a property, so the theme must accept any MemberInfo.
        /// </summary>
        public bool Field;
        public bool? NullableBool { get; set; }
        public TimeSpan Span { get; set; }
        [DataType(DataType.Date)] public DateTime? Day { get; set; }
        /// <summary>
        /// DataType.Time still gives the date-and-time reader; only DataType.Date narrows it.
        /// </summary>
        [DataType(DataType.Time)] public DateTime Moment { get; set; }
        public DayOfWeek? Weekday { get; set; }
        public string Text { get; set; }
    }

    [Theory]
    [InlineData(nameof(ThemeModel.Field), typeof(BooleanJsonReader))]
    [InlineData(nameof(ThemeModel.NullableBool), typeof(BooleanJsonReader))]
    [InlineData(nameof(ThemeModel.Span), typeof(TimeSpanJsonReader))]
    [InlineData(nameof(ThemeModel.Day), typeof(DateJsonReader))]
    [InlineData(nameof(ThemeModel.Moment), typeof(DateTimeJsonReader))]
    [InlineData(nameof(ThemeModel.Weekday), typeof(EnumJsonReader))]
    [InlineData(nameof(ThemeModel.Text), null)]
    public void Theme_picks_the_reader_by_member_type(string member, Type expected)
    {
        var reader = new MPTheme().GetJsonReader(typeof(ThemeModel).GetMember(member).Single());

        Assert.Equal(expected, reader?.GetType());
    }
}
