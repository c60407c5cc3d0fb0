/*
 * Renders a multi-line text area; Rows defaults to 5 and is the only parameter sent.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class TextareaAttribute : ControlAttribute
{
    public override object GetClientParams()
    {
        return new
        {
            rows = Rows,
        };
    }

    public override string GetClientType()
    {
        return "textarea";
    }

    public int Rows { get; set; } = 5;
}
