/*
 * Renders a switch; the on and off values default to true and false but may be any object, such as
 * strings.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class SwitchAttribute : ControlAttribute
{
    public override string GetClientType()
    {
        return "switch";
    }

    public object OnValue { get; set; } = true;

    public object OffValue { get; set; } = false;

    public override object GetClientParams()
    {
        return new { onValue = OnValue, offValue = OffValue, };
    }
}
