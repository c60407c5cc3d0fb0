/*
 * One choice in a checkbox group, placed in that field's params under items.
 */
namespace Sysato.AspNetCore.MP.Form
{
    public class FormCheckboxItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
