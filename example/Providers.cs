/*
 * Two providers that the example host registers and the tests reach by class name through the
 * DataOption and DataSource routes: city options by province key, and fixed notices.
 */
using Sysato.AspNetCore.DataSource;
using Sysato.DataSource;
using Sysato.SelectOptions;

namespace Sysato.AspNetCore.MP.Example;

/// <summary>The cities of the province named in args.</summary>
public class CityOptionProvider : IDataOptionProvider
{
    static readonly Dictionary<string, string[]> Cities = new()
    {
        ["north"] = new[] { "Harbin", "Shenyang" },
        ["south"] = new[] { "Guangzhou", "Shenzhen" },
    };

    public List<DataOptionDto> GetData(string args)
    {
        // Dictionary.TryGetValue throws on a null key, hence the check. Null or unknown args give
        // an empty list, and Value is the lower-cased text, so Shenzhen gives shenzhen.
        return (args != null && Cities.TryGetValue(args, out var cities) ? cities : Array.Empty<string>())
            .Select(x => new DataOptionDto { Text = x, Value = x.ToLowerInvariant() })
            .ToList();
    }
}

public class NoticeDataSourceProvider : IDataSourceProvider
{
    public DataSourceDto GetDataSource()
    {
        return new DataSourceDto
        {
            Items = new[] { "Opening hours changed", "New members welcome" },
            Timestamp = "2026-12-01T00:00:00",
        };
    }
}
