/*
 * Root of a form description: its groups in display order, held under the name Fields.
 */
using System.Collections.Generic;

namespace Sysato.AspNetCore.MP.Form
{
    public class FormMetadata
    {
        public List<FormGroupMetadata> Fields { get; set; } = new List<FormGroupMetadata>();
    }
}
