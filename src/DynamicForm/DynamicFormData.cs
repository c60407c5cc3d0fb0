/*
 * A named dynamic form that holds its fields in order; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Sysato.AspNetCore.MP.DynamicForm
{
    public class DynamicFormData
    {
        public string Name { get; set; }
        public List<DynamicFormField> Fields { get; set; } = new List<DynamicFormField>();
    }
}
