namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

/// <summary>
/// Max defaults to 1, a single image; only Max above 1 sends multiple=true.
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
        return new { category = Category, multiple = Max > 1, max = Max, };
    }
}
