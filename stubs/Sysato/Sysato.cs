/*
 * Stand-in for the Sysato framework package, which no registry serves: only the members that
 * src/ and the example call.
 */
using Sysato.AspNetCore.DataSource;

namespace Sysato.JsonReaders
{
    /// <summary>Turns a loosely typed JSON value into the value a member takes.</summary>
    public interface IJsonReader
    {
        object GetValue(object value);
    }
}

namespace Sysato.SelectOptions
{
    public interface IDataOptionProvider
    {
        List<DataOptionDto> GetData(string args);
    }

    public class DataOptionDto
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}

namespace Sysato.DataSource
{
    public interface IDataSourceProvider
    {
        DataSourceDto GetDataSource();
    }
}
