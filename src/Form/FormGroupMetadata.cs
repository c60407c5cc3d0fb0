/*
 * One titled section of a form, holding its fields in display order.
 */
using System.Collections.Generic;

namespace Sysato.AspNetCore.MP.Form
{
    public class FormGroupMetadata
    {
        public string Title { get; set; }
        public List<FormFieldMetadata> Fields { get; set; } = new List<FormFieldMetadata>();
    }
}
