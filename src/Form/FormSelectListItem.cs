/*
 * One option of a select list, placed in its field's params under items.
 */
namespace Sysato.AspNetCore.MP.Form
{
    public class FormSelectListItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
