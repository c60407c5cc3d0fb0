/*
 * Renders a radio group; the options and args strings and Columns go to the client unchanged, an
 * unset Columns being sent as 0.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class RadioGroupAttribute : ControlAttribute
{
    public string Options { get; set; }

    public string Args { get; set; }
    public int Columns { get; set; }

    public override object GetClientParams()
    {
        return new
        {
            options = Options,
            args = Args,
            columns = Columns,
        };
    }

    public override string GetClientType()
    {
        return "radiogroup";
    }
}
