namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

/// <summary>
/// Max defaults to 1, which already makes multiple true. Only Max &lt;= 0 sends multiple=false.
/// </summary>
public class ImageAttribute : ControlAttribute
{
    public string Category { get; }
    public int Max { get; set; } = 1;

    public ImageAttribute(string category)
    {
        Category = category;
    }

    public override string GetClientType()
    {
        return "image";
    }

    public override object GetClientParams()
    {
        return new { category = Category, multiple = Max > 0, max = Max, };
    }
}
