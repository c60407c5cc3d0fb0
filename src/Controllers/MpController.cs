using System.Reflection;
using Sysato.AspNetCore.ClientValidation;
using Sysato.AspNetCore.MP.ClientValidation;
using Microsoft.AspNetCore.Mvc;

namespace Sysato.AspNetCore.MP.Controllers;

[ApiController]
[Route("api/mp")]
public class MpController : ControllerBase
{
    readonly MPValidationBuilder _impValidationBuilder;

    public MpController(MPValidationBuilder impValidationBuilder)
    {
        this._impValidationBuilder = impValidationBuilder;
    }

    /// <summary>
    /// Scans every loaded non-dynamic assembly on each request, so the cost grows with the assembly
    /// count.
    /// </summary>
    [HttpGet("validation")]
    public Object Get()
    {
        var dic = new Dictionary<string, object>();

        // 获取验证规则
        var attrs = System.AppDomain.CurrentDomain.GetAssemblies()
            .Where(x => !x.IsDynamic)
            .SelectMany(x => x.GetExportedTypes())
            .Where(x => x.IsClass && !x.IsAbstract);
        foreach (var attr in attrs)
        {
            var attritute = attr.GetCustomAttribute<ClientValidationAttribute>();
            if (attritute == null)
            {
                continue;
            }

            var rule = _impValidationBuilder.Build(attr);
            if (rule != null)
            {
                // Dictionary.Add throws if two types report the same client validation name.
                dic.Add(attritute.GetClientValidationName(attr), rule);
            }
        }

        return dic;
    }
}
