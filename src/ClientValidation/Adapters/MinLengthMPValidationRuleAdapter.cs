using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Sysato.AspNetCore.MP.ClientValidation.Adapters;

/// <summary>
/// Class to build rules from DataAnnotation MinLengthAttribute
/// </summary>
public class MinLengthMPValidationRuleAdapter : MPValidationRuleAdapter
{
    const string RuleName = "minlength";

    /// <summary>
    /// Gets the validation rules for minlength attribute
    /// </summary>
    public override void Adapt(ValidationPropertyRules propertyRules)
    {
        var attributes = propertyRules.PropertyInfo.GetCustomAttribute<MinLengthAttribute>();

        if (attributes == null)
        {
            return;
        }

        // Set rules
        propertyRules.Rules[RuleName] = attributes.Length;

        // A message is always produced, including the default annotation text.
        propertyRules.Messages[RuleName] = attributes.FormatErrorMessage(propertyRules.DisplayName);
    }
}
