/*
 * Declares the sign-up model that three consumers read through its attributes: client validation
 * rules, the dynamic form, and form metadata built by MemberFormMetadataBuilder.
 */
using System.ComponentModel.DataAnnotations;
using Sysato.AspNetCore.ClientValidation;
using Sysato.AspNetCore.MP.DynamicForm;
using Sysato.AspNetCore.MP.DynamicForm.Controls;
using Sysato.AspNetCore.MP.Form;

namespace Sysato.AspNetCore.MP.Example;

/// <summary>A sign-up form: client rules, form metadata and a dynamic form.</summary>
[ClientValidation]
[DynamicForm]
[FormMetadataBuilder(typeof(MemberFormMetadataBuilder))]
public class Member
{
    [Required]
    [MaxLength(20)]
    [Display(Name = "Name", Description = "As on your ID", GroupName = "Profile")]
    public string Name { get; set; }

    /// <summary>
    /// The job tests expect {0} to take the Display name and {1}, {2} the bounds: "Age must be
    /// between 18 and 99".
    /// </summary>
    [Range(18, 99, ErrorMessage = "{0} must be between {1} and {2}")]
    [Display(Name = "Age")]
    public int Age { get; set; }

    [Display(Name = "Newsletter")]
    public bool Subscribed { get; set; }

    [DataType(DataType.Date)]
    public DateTime Birthday { get; set; }

    [SelectList(Options = "CityOptionProvider")]
    public string City { get; set; }

    [Conditional("subscribed")]
    public string Email { get; set; }
}

public class MemberFormMetadataBuilder : IFormMetadataBuilder
{
    public FormMetadata Build()
    {
        // Starts from the attribute-derived defaults and overrides two fields. Age becomes a
        // textbox sent with maxLength 3, and Email moves into a new last group titled Contact.
        return FormMetadataBuilder.Create<Member>()
            .Field(x => x.Age, f => f.Textbox(3).Tips("Years"))
            .Field(x => x.Email, f => f.ChangeGroup("Contact"))
            .Build();
    }
}
