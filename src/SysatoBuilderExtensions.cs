/*
 * Registers the mp application on a Sysato builder: the theme instance, a scoped remote
 * accessor, the contract resolver and the validation builder, then MVC with Newtonsoft JSON and a
 * dynamic controller feature provider. The caller's configure callback runs before MVC is added,
 * and it works on the same service collection. Invalid model state is answered by one JSON
 * envelope whose data maps camel-cased field keys to their first error message.
 */
using System;
using System.Linq;
using Sysato.AspNetCore.FeatureProviders.DynamicControllerGeneration;
using Sysato.AspNetCore.MP.ClientValidation;
using Sysato.AspNetCore.Thematization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;
using Moonlit;
using Moonlit.AspNetCore.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Sysato.AspNetCore.MP
{
    public static class SysatoBuilderExtensions
    {
        /// <summary>
        /// This field is shared by every error reply; camel-casing turns a model state key such as
        /// UserName into userName.
        /// </summary>
        private static NamingStrategy _namingStrategy = new CamelCaseNamingStrategy();

        /// <summary>
        ///     添加以 mp 為 Theme 的應用程式
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="theme"></param>
        /// <param name="configure"></param>
        /// <returns></returns>
        public static ISysatoBuilder AddMPApplication(this ISysatoBuilder builder, Theme theme,
            Action<ISysatoMpBuilder> configure = null)
        {
            builder.Services.AddSingleton(ctx => ctx.GetRequiredService<Theme>());
            builder.Services.AddSingleton(theme);
            builder.Services.AddScoped<IRemoteAccessor, AspNetCoreRemoteAccessor>();
            builder.Services.AddSingleton<SysatoContractResolver>();
            builder.Services.AddHttpContextAccessor();

            builder.Services.AddSingleton<MPValidationBuilder>();

            // The wrapper holds the same IServiceCollection, so whatever configure registers lands
            // in this container.
            var mpBuilder = new SysatoMpBuilder(builder.Services);
            configure?.Invoke(mpBuilder);

            //customize ModelValidation Response, change ModelValidation Mechanism
            builder.Services.PostConfigure<ApiBehaviorOptions>(api =>
            {
                // This applies to controllers with ApiController behaviour, where MVC calls the
                // factory instead of the action when binding or validation fails.
                api.InvalidModelStateResponseFactory = InvalidModelStateResponseFactory;
            });
            builder.Services.AddMvc().AddNewtonsoftJson(opts =>
            {
                opts.SerializerSettings.ContractResolver = new SysatoContractResolver(theme);
                // Local makes Newtonsoft convert UTC DateTime values to local time when reading
                // and writing.
                opts.SerializerSettings.DateTimeZoneHandling = DateTimeZoneHandling.Local;
            }).ConfigureApplicationPartManager(apm =>
            {
                apm.FeatureProviders.Add(new DynamicControllerFeatureProvider());
            });
            return builder;
        }

        private static IActionResult InvalidModelStateResponseFactory(ActionContext arg)
        {
            // The first errored entry, in ModelState's enumeration order, supplies the top-level
            // message.
            var firstError = arg.ModelState.FirstOrDefault(x => x.Value.Errors.Any());

            // Only each key's first error is kept, so a key with three errors contributes just
            // Errors[0].
            var mergeError = arg.ModelState.Where(x => x.Value.Errors.Any())
                .ToDictionary(x => _namingStrategy.GetPropertyName(x.Key, false), x => x.Value.Errors[0].ErrorMessage);


            return new JsonResult(AjaxResult
                .Create(arg.HttpContext.TraceIdentifier, AjaxResult.CodeBadRequestServerError,
                    firstError.Value.Errors.FirstOrDefault().ErrorMessage, mergeError));
        }
    }
}
