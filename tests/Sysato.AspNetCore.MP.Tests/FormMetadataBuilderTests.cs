/*
 * Checks the form metadata builder on a small model: an unknown field key is rejected, a date
 * range becomes the field's min and max, and an Enumeration radio group sends each Id as its
 * value.
 */
using System.ComponentModel.DataAnnotations;
using Moonlit;
using Moonlit.Domain;
using Newtonsoft.Json.Linq;
using Sysato.AspNetCore.MP.Form;

namespace Sysato.AspNetCore.MP.Tests;

/// <summary>ChangeGroup and the generic Field on a value type are held by the form metadata job test.</summary>
public class FormMetadataBuilderTests
{
    public class FormModel
    {
        [DataType(DataType.Date), Range(typeof(DateTime), "2020-01-01", "2020-12-31")]
        public DateTime Day { get; set; }

        public int Level { get; set; }
    }

    /// <summary>
    /// A minimal Enumeration subclass, so RadioGroup can be fed id and name pairs.
    /// </summary>
    class Level : Enumeration
    {
        public Level(int id, string name) : base(id, name)
        {
        }
    }

    /// <summary>
    /// Flattens the groups' fields, picks the named one and turns its Params into a JObject. Single
    /// throws if the key is missing or repeated.
    /// </summary>
    static JObject Params(FormMetadataBuilder builder, string field) =>
        JObject.FromObject(builder.Build().Fields.SelectMany(x => x.Fields).Single(x => x.Field == field).Params);

    [Fact]
    public void Field_on_an_unknown_key_throws()
    {
        Assert.Throws<MoonlitValidationException>(() => FormMetadataBuilder.Create<FormModel>().Field("nope", f => { }));
    }

    [Fact]
    public void A_date_with_a_range_gets_those_bounds()
    {
        var day = Params(FormMetadataBuilder.Create<FormModel>(), "day");

        Assert.Equal(new DateTime(2020, 1, 1), (DateTime)day["min"]);
        Assert.Equal(new DateTime(2020, 12, 31), (DateTime)day["max"]);
    }

    [Fact]
    public void A_radio_group_of_enumerations_sends_id_as_value()
    {
        var builder = FormMetadataBuilder.Create<FormModel>()
            .Field(x => x.Level, f => f.RadioGroup(new List<Level> { new(1, "Low"), new(2, "High") }));

        var items = Params(builder, "level")["items"];
        Assert.Equal(new[] { "Low", "High" }, items.Select(x => (string)x["Text"]));
        // The integer ids 1 and 2 arrive as the strings "1" and "2".
        Assert.Equal(new[] { "1", "2" }, items.Select(x => (string)x["Value"]));
    }
}
