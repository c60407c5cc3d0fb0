using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;

namespace Sysato.AspNetCore.MP.Tests;

/// <summary>
/// The example host, started once for the whole run: DynamicFormBuilder keeps its forms in a
/// static list, so every start would add them again.
/// </summary>
public class HostFixture : IDisposable
{
    public WebApplicationFactory<Program> Factory { get; } = new();

    public async Task<JToken> GetAsync(string url)
    {
        var response = await Factory.CreateClient().GetAsync(url);
        response.EnsureSuccessStatusCode();
        return JToken.Parse(await response.Content.ReadAsStringAsync());
    }

    public async Task<JToken> PostAsync(string url, string json)
    {
        var response = await Factory.CreateClient()
            .PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json"));
        response.EnsureSuccessStatusCode();
        return JToken.Parse(await response.Content.ReadAsStringAsync());
    }

    public void Dispose() => Factory.Dispose();
}

[CollectionDefinition("host")]
public class HostCollection : ICollectionFixture<HostFixture>
{
}
