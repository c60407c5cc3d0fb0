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
        var attribute = propertyRules.PropertyInfo.GetCustomAttribute<MinLengthAttribute>();

        if (attribute == null)
        {
            return;
        }

        // Set rules
        propertyRules.Rules[RuleName] = attribute.Length;

        // A message is always produced, including the default annotation text.
        propertyRules.Messages[RuleName] = attribute.FormatErrorMessage(propertyRules.DisplayName);
    }
}
