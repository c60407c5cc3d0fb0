/*
 * Gives a property the client control type "ignore" with empty params; the form builder still
 * emits its field.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class IgnoreAttribute : ControlAttribute
{
    public IgnoreAttribute()
    {
    }

    public override string GetClientType()
    {
        return "ignore";
    }

    public override object GetClientParams()
    {
        return new { };
    }
}
