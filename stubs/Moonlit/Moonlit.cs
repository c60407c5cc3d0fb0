/*
 * Stand-in for the Moonlit framework package, which no registry serves: only the members that
 * src/ and the example call.
 */
using System.Reflection;

namespace Moonlit
{
    public static class TypeAlias
    {
        /// <summary>The exported type of a loaded assembly whose name or full name is the alias, else null.</summary>
        public static Type GetType(string alias)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(x => !x.IsDynamic)
                .SelectMany(x => x.GetExportedTypes())
                .FirstOrDefault(x => x.Name == alias || x.FullName == alias);
        }
    }

    public class MoonlitValidationException : Exception
    {
        public MoonlitValidationException(string message) : base(message)
        {
        }
    }

    public class AjaxResult
    {
        public const int CodeBadRequestServerError = 400;

        public string Id { get; set; }
        public int Code { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }

        public static AjaxResult Create(string id, int code, string message, object data)
        {
            return new AjaxResult { Id = id, Code = code, Message = message, Data = data };
        }
    }

    public interface IRemoteAccessor
    {
    }
}

namespace Moonlit.Utility
{
    public static class StringUtility
    {
        public static bool EqualsIgnoreCase(string a, string b, bool trim)
        {
            return string.Equals(trim ? a?.Trim() : a, trim ? b?.Trim() : b, StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Moonlit.Domain
{
    public abstract class Enumeration
    {
        protected Enumeration(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }
        public string Name { get; }
    }
}

namespace Moonlit.Formatting
{
    public interface IValueFormatterFactory
    {
    }

    public class ValueFormatterFactory : IValueFormatterFactory
    {
    }
}

namespace Moonlit.DependencyInjection
{
    public interface ISingletonDependency
    {
    }
}

namespace Moonlit.App
{
    public interface IModuleInstaller
    {
        void Install(IConfigureServicesContext context);
    }

    public interface IConfigureServicesContext
    {
        void EachType(Action<Type> action);
    }

    /// <summary>The module host's part: hands on each type of the assemblies it is given.</summary>
    public class ConfigureServicesContext : IConfigureServicesContext
    {
        private readonly Assembly[] _assemblies;

        public ConfigureServicesContext(params Assembly[] assemblies)
        {
            _assemblies = assemblies;
        }

        public void EachType(Action<Type> action)
        {
            foreach (var type in _assemblies.SelectMany(x => x.GetTypes()))
            {
                action(type);
            }
        }
    }
}
