/*
 * Builds the client validation rules for the whole application on each GET of api/mp/validation.
 * It scans the exported concrete classes of every loaded assembly and keeps those marked with
 * ClientValidationAttribute. Each kept class maps its client name to the rule set from
 * MPValidationBuilder.
 */
using System.Reflection;
using Sysato.AspNetCore.ClientValidation;
using Sysato.AspNetCore.MP.ClientValidation;
using Microsoft.AspNetCore.Mvc;

namespace Sysato.AspNetCore.MP.Controllers;

[ApiController]
[Route("api/mp")]
public class MpController : ControllerBase
{
    readonly MPValidationBuilder _validationBuilder;

    public MpController(MPValidationBuilder validationBuilder)
    {
        this._validationBuilder = validationBuilder;
    }

    [HttpGet("validation")]
    public Object Get()
    {
        var dic = new Dictionary<string, object>();

        // 获取验证规则
        var types = System.AppDomain.CurrentDomain.GetAssemblies()
            .Where(x => !x.IsDynamic)
            .SelectMany(x => x.GetExportedTypes())
            .Where(x => x.IsClass && !x.IsAbstract);
        foreach (var type in types)
        {
            var attribute = type.GetCustomAttribute<ClientValidationAttribute>();
            if (attribute == null)
            {
                continue;
            }

            var rule = _validationBuilder.Build(type);
            if (rule != null)
            {
                // Two types that resolve to the same client name make Add throw, so names must be
                // unique across assemblies.
                dic.Add(attribute.GetClientValidationName(type), rule);
            }
        }

        return dic;
    }
}
