/*
 * Renders a property as a password box, with no extra client parameters.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class PasswordboxAttribute : ControlAttribute
{
    public override string GetClientType()
    {
        return "passwordbox";
    }

    public override object GetClientParams()
    {
        return new object();
    }
}
