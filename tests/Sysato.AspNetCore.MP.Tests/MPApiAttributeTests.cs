/*
 * Runs MPApiAttribute's after-action hook on a bare context to check which results it wraps in an
 * ApiResult envelope.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Moonlit.AspNetCore.OpenApi.TokenAuthentication;

namespace Sysato.AspNetCore.MP.Tests;

public class MPApiAttributeTests
{
    static IActionResult Run(IActionResult result)
    {
        var context = new ActionExecutedContext(
            new ActionContext(new DefaultHttpContext(), new RouteData(), new ActionDescriptor()),
            new List<IFilterMetadata>(), null) { Result = result };
        new MPApiAttribute().OnActionExecuted(context);
        return context.Result;
    }

    [Fact]
    public void An_api_result_and_a_json_result_are_left_alone()
    {
        // An ObjectResult already holding an ApiResult, and a JsonResult, are expected back as the
        // same instances.
        var api = new ObjectResult(new ApiResult { ErrorCode = 500 });
        var json = new JsonResult(1);

        Assert.Same(api, Run(api));
        Assert.Same(json, Run(json));
    }

    [Fact]
    public void An_empty_result_still_gets_the_envelope()
    {
        // EmptyResult is replaced by an ObjectResult whose ApiResult has ErrorCode 200 and null
        // Data.
        var envelope = Assert.IsType<ApiResult>(Assert.IsType<ObjectResult>(Run(new EmptyResult())).Value);

        Assert.Equal(200, envelope.ErrorCode);
        Assert.Null(envelope.Data);
    }
}
