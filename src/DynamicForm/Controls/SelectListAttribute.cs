/*
 * Renders a drop-down select list; the options and args strings reach the client unchanged, null
 * when unset.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class SelectListAttribute : ControlAttribute
{
    public string Options { get; set; }

    public string Args { get; set;}
    public override object GetClientParams()
    {
        return new 
        {
            options = Options,
            args = Args,
        };
    }

    public override string GetClientType()
    {
        return "selectlist";
    }
}
