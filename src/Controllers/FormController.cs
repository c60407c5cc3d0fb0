/*
 * Returns form metadata for a type named by its alias. The type's FormMetadataBuilderAttribute
 * names a builder type. The builder is taken from the injected service provider or, when not
 * registered, created by ActivatorUtilities with its constructor arguments resolved from that
 * provider, and its Build result is returned.
 */
using System.Reflection;
using Sysato.AspNetCore.MP.Form;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

using Moonlit;

namespace Sysato.AspNetCore.MP.Controllers;

[WebConsoleController("api/mp")]
public class FormController : ControllerBase
{
    readonly IServiceProvider _serviceProvider;

    public FormController(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    [Route("form")]
    public virtual object GetFormMetadata(GetFormInput input)
    {
        // An unknown FormType, or a type without FormMetadataBuilderAttribute, fails as a
        // validation error.
        var builderAttr = (TypeAlias.GetType(input.FormType) ?? throw new MoonlitValidationException("类型不存在")).GetCustomAttribute<FormMetadataBuilderAttribute>()
            ?? throw new MoonlitValidationException("类型" + input.FormType + "没有 FormMetadataBuilderAttribute");
        // The "as" cast requires BuilderType to implement IFormMetadataBuilder for Build to be
        // callable.
        var builderInstance = ActivatorUtilities.GetServiceOrCreateInstance(_serviceProvider, builderAttr.BuilderType) as IFormMetadataBuilder;
        return builderInstance.Build();
    }

    public class GetFormInput
    {
        public string FormType { get; set; }
    }
}
