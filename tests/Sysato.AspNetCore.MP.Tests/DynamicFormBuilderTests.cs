/*
 * Builds a form from an annotated model and checks how each property becomes a field: key, control
 * type, label, tips, group and disabled state.
 */
using System.ComponentModel.DataAnnotations;
using Sysato.AspNetCore.MP.DynamicForm;
using Sysato.AspNetCore.MP.DynamicForm.Controls;

namespace Sysato.AspNetCore.MP.Tests;

public class DynamicFormBuilderTests
{
    public class FormBase
    {
        public string Inherited { get; set; }
    }

    [DynamicForm(Name = "custom")]
    public class FormModel : FormBase
    {
        /// <summary>
        /// An explicit control attribute wins over the switch a bool otherwise gets.
        /// </summary>
        [Textarea] public bool Explicit { get; set; }
        /// <summary>
        /// With no setter, the field is expected to be disabled and to have no control type.
        /// </summary>
        public string ReadOnly { get; }
        public bool Flag { get; set; }
        /// <summary>
        /// A plain DateTime gets datetimepicker; DataType.Date, even on a nullable, gives
        /// datepicker.
        /// </summary>
        public DateTime When { get; set; }
        [DataType(DataType.Date)] public DateTime? Day { get; set; }
        [Display(Name = "Label", Description = "Tips", GroupName = "Group")] public string Shown { get; set; }
        [Display(Name = "Plain")] public string Ungrouped { get; set; }
    }

    [Fact]
    public void Fields_take_their_control_label_and_state_from_the_property()
    {
        var form = DynamicFormBuilder.Create<FormModel>();
        var fields = form.Fields.ToDictionary(x => x.Key);

        Assert.Equal("custom", form.Name);
        Assert.Equal("inherited", form.Fields[0].Key);
        Assert.Equal("textarea", fields["explicit"].Type);
        Assert.True(fields["readOnly"].Disabled);
        Assert.Null(fields["readOnly"].Type);
        Assert.False(fields["flag"].Disabled);
        Assert.Equal("switch", fields["flag"].Type);
        Assert.Equal("datetimepicker", fields["when"].Type);
        Assert.Equal("datepicker", fields["day"].Type);
        Assert.Equal(("Label", "Tips", "Group"), (fields["shown"].Label, fields["shown"].Tips, fields["shown"].Group));
        Assert.Equal("", fields["ungrouped"].Group);
        // Display without GroupName gives an empty group. No Display at all gives a null group and
        // the key as label.
        Assert.Equal(("inherited", null, "textbox"), (fields["inherited"].Label, fields["inherited"].Group, fields["inherited"].Type));
    }
}
