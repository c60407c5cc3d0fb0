/*
 * Stand-in for the Sysato.AspNetCore framework package, which no registry serves: only the
 * members that src/ and the example call.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.Extensions.DependencyInjection;
using Moonlit.Formatting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Sysato.AspNetCore.Thematization;
using Sysato.JsonReaders;

namespace Sysato.AspNetCore
{
    public interface ISysatoBuilder
    {
        IServiceCollection Services { get; }
    }

    /// <summary>What a host creates on its service collection to add Sysato applications.</summary>
    public class SysatoBuilder : ISysatoBuilder
    {
        public SysatoBuilder(IServiceCollection services)
        {
            Services = services;
        }

        public IServiceCollection Services { get; }
    }

    /// <summary>
    /// Camel-cased names; a property whose member the theme gives a reader for is read through
    /// that reader. Writing is left as it is.
    /// </summary>
    public class SysatoContractResolver : DefaultContractResolver
    {
        private readonly Theme _theme;

        public SysatoContractResolver(Theme theme)
        {
            _theme = theme;
            NamingStrategy = new CamelCaseNamingStrategy();
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            var reader = _theme.GetJsonReader(member);
            if (reader != null)
            {
                property.Converter = new JsonReaderConverter(reader);
            }

            return property;
        }

        private class JsonReaderConverter : JsonConverter
        {
            private readonly IJsonReader _reader;

            public JsonReaderConverter(IJsonReader reader)
            {
                _reader = reader;
            }

            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType) => true;

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                JsonSerializer serializer)
            {
                var token = JToken.Load(reader);
                return _reader.GetValue(token is JValue value ? value.Value : token);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>The route prefix of a controller class: the template given, else api/[controller].</summary>
    public class WebConsoleControllerAttribute : RouteAttribute
    {
        public WebConsoleControllerAttribute(string template = "api/[controller]") : base(template)
        {
        }
    }
}

namespace Sysato.AspNetCore.Thematization
{
    public abstract class Theme
    {
        public abstract string Name { get; }

        public abstract IValueFormatterFactory CrateValueFormatterFactory();

        /// <summary>The reader for a member's JSON input; null leaves the member to Newtonsoft.</summary>
        public virtual IJsonReader GetJsonReader(MemberInfo member)
        {
            return null;
        }
    }
}

namespace Sysato.AspNetCore.FeatureProviders.DynamicControllerGeneration
{
    /// <summary>Plain stand-in: adds nothing to MVC's own controller discovery.</summary>
    public class DynamicControllerFeatureProvider : IApplicationFeatureProvider<ControllerFeature>
    {
        public void PopulateFeature(IEnumerable<ApplicationPart> parts, ControllerFeature feature)
        {
        }
    }
}

namespace Sysato.AspNetCore.ClientValidation
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ClientValidationAttribute : Attribute
    {
        public string Name { get; set; }

        public string GetClientValidationName(Type type)
        {
            return Name ?? type.Name;
        }
    }
}

namespace Sysato.AspNetCore.DataSource
{
    public class DataSourceDto
    {
        public string Id { get; set; }
        public object Items { get; set; }
        public string Timestamp { get; set; }
    }
}
