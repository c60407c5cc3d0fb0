/*
 * Renders a single-line text box, the default control for writable properties, with empty params.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class TextboxAttribute : ControlAttribute
{
    public override string GetClientType()
    {
        return "textbox";
    }

    public override object GetClientParams()
    {
        return new object();
    }
}
