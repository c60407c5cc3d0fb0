/*
 * Renders a checkbox group; the options and args strings, Max and Columns go to the client as they
 * are, with unset integers sent as 0.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class CheckboxGroupAttribute : ControlAttribute
{
    public string Options { get; set; }

    public string Args { get; set; }

    public int Max { get; set; }
    public int Columns { get; set; }

    public override object GetClientParams()
    {
        return new
        {
            options = Options,
            args = Args,
            max = Max,
            columns = Columns,
        };
    }

    public override string GetClientType()
    {
        return "checkboxgroup";
    }
}
