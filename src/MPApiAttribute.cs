/*
 * Serves as the ApiController marker and also as an action filter that wraps results in an
 * ApiResult envelope with ErrorCode 200 after the action runs.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Moonlit.AspNetCore.OpenApi.TokenAuthentication;

namespace Sysato.AspNetCore.MP
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    internal sealed class MPApiAttribute : ApiControllerAttribute, IActionFilter
    {
        public MPApiAttribute() : base() { }
        public int? Order { get; } = 0;
        public string Template { get; }
        public string Name { get; }

        public void OnActionExecuting(Microsoft.AspNetCore.Mvc.Filters.ActionExecutingContext context)
        {
        }

        public void OnActionExecuted(Microsoft.AspNetCore.Mvc.Filters.ActionExecutedContext context)
        {
            IActionResult result = context.Result;
            // An ObjectResult whose value is not already an ApiResult is rewrapped with that value
            // as Data; an existing ApiResult passes through, so envelopes are never nested.
            if (result is ObjectResult objectResult)
            {
                if (!(objectResult.Value is ApiResult))
                    context.Result = new ObjectResult(new ApiResult
                    {
                        ErrorCode = 200,
                        Data = objectResult.Value
                    });
            }
            else if (result is EmptyResult)
            {
                // An action that returns nothing still yields an envelope, with ErrorCode 200 and
                // no Data; other result kinds such as JsonResult are left untouched.
                context.Result = new ObjectResult(new ApiResult
                {
                    ErrorCode = 200
                });
            }
        }
    }
}
