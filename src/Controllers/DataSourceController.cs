/*
 * Exposes data source providers over HTTP. GetById resolves the id through TypeAlias and checks
 * that the type implements IDataSourceProvider. It takes the instance from the request's service
 * container and returns its items and timestamp in a DataSourceDto tagged with the same id.
 * GetChanges answers for every key it is sent.
 */
using Sysato.AspNetCore.DataSource;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace Sysato.AspNetCore.MP.Controllers;

/// <summary>
/// Data source 的网络 API 输出
/// </summary>
[MPApi]
public class DataSourceController :ControllerBase
{
    [HttpGet("api/[controller]/{id}")]
    public async Task<DataSourceDto> GetById(string id)
    {
        if (id == null)
        {
            throw new ArgumentNullException(nameof(id));
        }

        // An alias that does not resolve throws here as an ArgumentNullException carrying the id
        // in its message.
        var impType = Moonlit.TypeAlias.GetType(id)
            ?? throw new ArgumentNullException("找不到 Datasource 类型 " + id);
        
        if (impType == null) throw new Moonlit.MoonlitValidationException("找不到IDataSourceProvider#" + id);

        if (!typeof(Sysato.DataSource.IDataSourceProvider).IsAssignableFrom(impType))
        {
            throw new Moonlit.MoonlitValidationException("类型" + impType.FullName + "必须派生自 IDataSourceProvider");
        }

        var sv = HttpContext.RequestServices.GetRequiredService(impType) as Sysato.DataSource.IDataSourceProvider;
        if (sv == null) throw new Moonlit.MoonlitValidationException(id + " 不是一个有效的 data source");
        var result = sv.GetDataSource();
        return new DataSourceDto()
        {
            Items = result.Items,
            Timestamp = result.Timestamp,
            Id = id
        };
    }

    [HttpPost("api/[controller]/GetChanges")]
    public ChangedData GetChanges(ChangedInput input)
    {
        // Each incoming key comes back with the current server time as text, so keys "a" and "b"
        // both map to the same DateTime.Now string; the sent timestamp values are not read.
        return new ChangedData
        {
            ChangeList = input.TimestampList.Keys.ToDictionary(x => x, x => DateTime.Now.ToString()),
        };
    }

    public class ChangedInput
    {
        /// <summary>
        /// Only the keys of this map are used by GetChanges.
        /// </summary>
        public Dictionary<string,string> TimestampList { get; set; }
    }

    public class ChangedData
    {
        public Dictionary<string,string> ChangeList { get; set; } = new Dictionary<string,string>();
    }
}
