/*
 * Drives the example host, shared through the host collection, over its routes: validation rules,
 * form metadata, dynamic forms, data options, data sources and their change check, and the error
 * envelope. The last two tests instead read the host's Newtonsoft settings or build a fresh
 * service collection, checking lenient JSON input and registration.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sysato.AspNetCore.MP.ClientValidation;
using Sysato.AspNetCore.Thematization;

namespace Sysato.AspNetCore.MP.Tests;

/// <summary>One test a job of shared/PLAN.md, through the example host.</summary>
[Collection("host")]
public class JobTests(HostFixture host)
{
    [Fact]
    public async Task Validation_serves_the_rules_of_each_client_validation_class()
    {
        var member = (await host.GetAsync("api/mp/validation"))["Member"];

        Assert.True((bool)member["rules"]["name"]["required"]);
        Assert.Equal(new[] { 18m, 99m }, member["rules"]["age"]["range"].Values<decimal>());
        // Member's own ErrorMessage is used, with the Display name Age filling {0}.
        Assert.Equal("Age must be between 18 and 99", (string)member["messages"]["age"]["range"]);
    }

    [Fact]
    public async Task Form_metadata_comes_from_the_type_builder()
    {
        // formType is the class name Member. The response holds a list of groups, each with its
        // own fields.
        var groups = (JArray)(await host.GetAsync("api/mp/form?formType=Member"))["fields"];

        var fields = groups[0]["fields"];
        var age = fields.Single(x => (string)x["field"] == "age");
        Assert.Equal("textbox", (string)age["type"]);
        // The 3 passed to Textbox in MemberFormMetadataBuilder arrives as params.maxLength.
        Assert.Equal(3, (int)age["params"]["maxLength"]);
        Assert.Equal("switch", (string)fields.Single(x => (string)x["field"] == "subscribed")["type"]);
        // ChangeGroup took email out of the default group into a new last group.
        Assert.DoesNotContain(fields, x => (string)x["field"] == "email");
        Assert.Equal("Contact", (string)groups.Last["title"]);
        Assert.Equal("email", (string)groups.Last["fields"].Single()["field"]);
    }

    [Fact]
    public async Task Dynamic_forms_list_each_installed_type()
    {
        // Single relies on the host starting once, since the installed form list is static and
        // would otherwise repeat.
        var form = (await host.GetAsync("api/sysato/dynamicform")).Single();
        var fields = form["fields"].ToDictionary(x => (string)x["key"]);

        Assert.Equal("member", (string)form["name"]);
        Assert.True((bool)fields["name"]["isRequired"]);
        Assert.Equal("Profile", (string)fields["name"]["group"]);
        Assert.Equal("selectlist", (string)fields["city"]["type"]);
        Assert.Equal("subscribed", (string)fields["email"]["conditional"]);
    }

    [Fact]
    public async Task Data_options_come_from_the_provider_with_the_args()
    {
        // The body's args picks the province key, so the two southern cities come back in array
        // order.
        var options = await host.PostAsync("api/DataOption/CityOptionProvider", "{\"args\":\"south\"}");

        Assert.Equal(new[] { "Guangzhou", "Shenzhen" }, options.Select(x => (string)x["text"]));
    }

    [Fact]
    public async Task Data_source_is_wrapped_in_the_api_envelope()
    {
        var result = await host.GetAsync("api/DataSource/NoticeDataSourceProvider");

        // Success here is the ApiResult envelope: errorCode 200, with the provider's class name as
        // data.id.
        Assert.Equal(200, (int)result["errorCode"]);
        Assert.Equal("NoticeDataSourceProvider", (string)result["data"]["id"]);
        Assert.Equal(2, result["data"]["items"].Count());
    }

    [Fact]
    public async Task Data_source_changes_report_every_requested_key()
    {
        // Each key of timestampList is expected back in changeList, in request order, whatever its
        // timestamp.
        var result = await host.PostAsync("api/DataSource/GetChanges",
            "{\"timestampList\":{\"news\":\"1\",\"cities\":\"2\"}}");

        Assert.Equal(200, (int)result["errorCode"]);
        Assert.Equal(new[] { "news", "cities" },
            ((JObject)result["data"]["changeList"]).Properties().Select(x => x.Name));
    }

    [Fact]
    public async Task Malformed_body_gets_the_ajax_envelope_with_camel_cased_keys()
    {
        // Args given an object instead of a string fails reading. The reply is the AjaxResult
        // shape with code 400, and the error message is keyed by the camel-cased name args.
        var result = await host.PostAsync("api/DataOption/CityOptionProvider", "{\"Args\":{}}");

        Assert.Equal(400, (int)result["code"]);
        Assert.Contains("Path 'Args'", (string)result["message"]);
        Assert.Equal((string)result["message"], (string)result["data"]["args"]);
    }

    public class LenientInput
    {
        public bool Flag { get; set; }
        public DayOfWeek Day { get; set; }
        [DataType(DataType.Date)] public DateTime Date { get; set; }
        public TimeSpan Span { get; set; }
    }

    [Fact]
    public void Json_input_is_read_leniently_with_the_host_settings()
    {
        // Takes the settings from the host's own options, so the theme's contract resolver is what
        // is exercised.
        var settings = host.Factory.Services.GetRequiredService<IOptions<MvcNewtonsoftJsonOptions>>().Value
            .SerializerSettings;

        var input = JsonConvert.DeserializeObject<LenientInput>(
            "{\"flag\":\"1\",\"day\":\"2\",\"date\":\"2024-02-03\",\"span\":\"01:30:00\"}", settings);

        Assert.True(input.Flag);
        Assert.Equal(DayOfWeek.Tuesday, input.Day);
        Assert.Equal(new DateTime(2024, 2, 3), input.Date);
        Assert.Equal(TimeSpan.FromMinutes(90), input.Span);
    }

    [Fact]
    public void Registration_adds_the_theme_and_runs_configure_on_the_same_services()
    {
        var services = new ServiceCollection();
        var theme = new MPTheme();
        IServiceCollection configured = null;

        // The callback gets the builder, so its Services must be the very collection passed in.
        new SysatoBuilder(services).AddMPApplication(theme, b => configured = b.Services);

        using var provider = services.BuildServiceProvider();
        Assert.Same(services, configured);
        // Same instance: the theme is registered as given, not created anew.
        Assert.Same(theme, provider.GetRequiredService<Theme>());
        Assert.NotNull(provider.GetRequiredService<MPValidationBuilder>());
        Assert.IsType<SysatoContractResolver>(provider.GetRequiredService<IOptions<MvcNewtonsoftJsonOptions>>()
            .Value.SerializerSettings.ContractResolver);
    }
}
