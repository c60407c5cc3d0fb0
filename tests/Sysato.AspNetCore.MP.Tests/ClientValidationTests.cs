/*
 * Tests the client validation builder directly and through the host: which properties get rules
 * and messages, how an added adapter joins later builds, and that the validation route drops types
 * yielding no rule.
 */
using System.ComponentModel.DataAnnotations;
using Sysato.AspNetCore.ClientValidation;
using Sysato.AspNetCore.MP.ClientValidation;

namespace Sysato.AspNetCore.MP.Tests;

[Collection("host")]
public class ClientValidationTests(HostFixture host)
{
    /// <summary>
    /// Has no ClientValidation attribute; the first test hands it straight to Build.
    /// </summary>
    public class RulesModel
    {
        [Required] public string Plain { get; set; }
        [Required(ErrorMessage = "{0} is needed"), Display(Name = "Shown")] public string Named { get; set; }
        [Range(1, 5)] public int Ranged { get; set; }
        [MinLength(2), MaxLength(4)] public string Sized { get; set; }
        [Range(0, double.MaxValue)] public double Unbounded { get; set; }
        [Range(typeof(DateTime), "2024-01-01", "2024-12-31")] public DateTime Dated { get; set; }
        [MaxLength] public string Long { get; set; }
        /// <summary>
        /// ReadOnly and PrivateSet lack a public setter, so the expected keys leave them out
        /// despite Required.
        /// </summary>
        [Required] public string ReadOnly { get; }
        [Required] public string PrivateSet { get; private set; }
    }

    /// <summary>
    /// Marked for client validation, but Free has no attributes, so Build gives null until an
    /// adapter adds a rule.
    /// </summary>
    [ClientValidation]
    public class NoRulesModel
    {
        public string Free { get; set; }
    }

    class EchoAdapter : MPValidationRuleAdapter
    {
        public override void Adapt(ValidationPropertyRules propertyRules)
        {
            // Writes the display name under "echo" for each property it is given, so even an
            // attribute-less property gets a rule.
            propertyRules.Rules["echo"] = propertyRules.DisplayName;
        }
    }

    [Fact]
    public void Messages_follow_each_adapter_and_properties_without_public_setter_get_no_rule()
    {
        var rule = new MPValidationBuilder().Build(typeof(RulesModel));

        // A date range and a MaxLength without length give the client no rule.
        Assert.Equal(new[] { "plain", "named", "ranged", "sized", "unbounded" }, rule.Rules.Keys);
        // Required and Range speak only with their own ErrorMessage, under the Display name.
        Assert.Equal(new[] { "named", "sized" }, rule.Messages.Keys);
        // The {0} placeholder takes the Display name Shown, not the property name.
        Assert.Equal("Shown is needed", ((Dictionary<string, string>)rule.Messages["named"])["required"]);
        Assert.Equal(new[] { 1d, 5d }, ((Dictionary<string, object>)rule.Rules["ranged"])["range"]);
        // double.MaxValue is kept as an upper bound, not dropped like the date range.
        Assert.Equal(new[] { 0d, double.MaxValue }, ((Dictionary<string, object>)rule.Rules["unbounded"])["range"]);
        // MinLength and MaxLength always send their message.
        var sized = (Dictionary<string, string>)rule.Messages["sized"];
        Assert.Contains("Sized", sized["minlength"]);
        Assert.Contains("Sized", sized["maxlength"]);
    }

    [Fact]
    public void An_added_adapter_takes_part_in_later_builds()
    {
        var builder = new MPValidationBuilder();
        // Null before the adapter is added: the only property yields no rule.
        Assert.Null(builder.Build(typeof(NoRulesModel)));

        builder.AddAdapter(new EchoAdapter());

        var rules = (Dictionary<string, object>)builder.Build(typeof(NoRulesModel)).Rules["free"];
        Assert.Equal("Free", rules["echo"]);
    }

    [Fact]
    public async Task A_type_that_yields_no_rule_is_left_out()
    {
        var all = await host.GetAsync("api/mp/validation");

        Assert.NotNull(all["Member"]);
        // The host's builder has no echo adapter, so NoRulesModel's key is absent while Member's
        // is present.
        Assert.Null(all[nameof(NoRulesModel)]);
    }
}
