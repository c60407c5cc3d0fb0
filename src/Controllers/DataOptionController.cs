/*
 * Serves option lists from a provider named by id. The id is resolved to a type through TypeAlias,
 * and the type must implement IDataOptionProvider. The instance then comes from the current
 * request's service container, and its GetData receives the Args string from the request body. An
 * unknown alias or a type outside the interface is reported as a validation error.
 */
using Sysato.SelectOptions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.AspNetCore.MP.Controllers;

[WebConsoleController]
[ApiController]
public class DataOptionController : ControllerBase
{
    readonly IHttpContextAccessor _httpContextAccessor;

    public DataOptionController(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    [Route("{id}")]
    public virtual async Task<List<DataOptionDto>> GetById(string id,
        [FromBody]DataOptionArgs input)
    {
        if (id == null)
        {
            throw new ArgumentNullException(nameof(id));
        }

        
        var impType = Moonlit.TypeAlias.GetType(id);
        if (impType == null) throw new Moonlit.MoonlitValidationException("找不到IDataOptionProvider#" + id);

        if (!typeof(IDataOptionProvider).IsAssignableFrom(impType))
        {
            throw new Moonlit.MoonlitValidationException("类型" + impType.FullName + "必须派生自 IDataOptionProvider");
        }

        // GetRequiredService throws when the type is not registered in the container, so
        // registration is a precondition alongside the alias.
        var sv = _httpContextAccessor.HttpContext.RequestServices.GetRequiredService(impType) as IDataOptionProvider;
        if (sv == null) throw new Moonlit.MoonlitValidationException(id + " 不是一个有效的 datasouce");
        // A request without a body passes null as the args.
        return sv.GetData(input?.Args);
    }
}

public class DataOptionArgs
{
    public string Args { get; set; }

    public string source { get; set; }
}
