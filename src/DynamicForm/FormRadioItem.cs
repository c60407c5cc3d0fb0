/*
 * Pairs the Text and Value of one radio choice.
 */
namespace Sysato.AspNetCore.MP.DynamicForm;

public class FormRadioItem
{
    public string Text { get; set; }
    public string Value { get; set; }
}
