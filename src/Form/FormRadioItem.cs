/*
 * One option of a radio group; RadioGroup<T> fills Value from an Enumeration's Id.
 */
namespace Sysato.AspNetCore.MP.Form
{
    public class FormRadioItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
