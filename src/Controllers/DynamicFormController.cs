/*
 * Serves form metadata for every type registered through DynamicFormBuilder.AddType, in
 * registration order.
 */
using Sysato.AspNetCore.MP.DynamicForm;
using Microsoft.AspNetCore.Mvc;

namespace Sysato.AspNetCore.MP.Controllers;

[WebConsoleController("api/sysato")]
public class DynamicFormController : ControllerBase
{
    readonly IServiceProvider _serviceProvider;

    public DynamicFormController(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    [Route("dynamicform")]
    public virtual object GetFormMetadata()
    {
        // CreateAll rebuilds every form on each call, so date limits from DateAttribute follow the
        // current day.
        return DynamicFormBuilder.CreateAll();
    }

    public class GetFormInput
    {
        public string FormType { get; set; }
    }
}
