/*
 * One field of a dynamic form; SetControl overwrites both Type and Params from a ControlAttribute,
 * replacing whatever was set before.
 */
using Sysato.AspNetCore.MP.DynamicForm.Controls;

namespace Sysato.AspNetCore.MP.DynamicForm
{
    public class DynamicFormField
    {
        public string Key { get; set; }
        public string Label { get; set; }
        public string Type { get; set; }
        public object Params { get; set; }
        public string Tips { get; set; }
        public bool Disabled { get; set; }
        public string Conditional { get; set; }
        public string Group { get; set; }
        public bool IsRequired { get; set; }

        public void SetControl(ControlAttribute attr)
        {
            Type = attr.GetClientType();
            Params = attr.GetClientParams();
        }
    }
}
