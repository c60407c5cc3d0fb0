/*
 * Renders a date-and-time picker; its params are an empty object with no range limits.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class DateTimeAttribute : ControlAttribute
{
    public override string GetClientType()
    {
        return "datetimepicker";
    }

    public override object GetClientParams()
    {
        return new object();
    }
}
