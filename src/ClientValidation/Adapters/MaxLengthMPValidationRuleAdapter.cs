using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Sysato.AspNetCore.MP.ClientValidation.Adapters;

/// <summary>
/// Class to build rules from DataAnnotation MaxLengthAttribute
/// </summary>
public class MaxLengthMPValidationRuleAdapter : MPValidationRuleAdapter
{
    const string RuleName = "maxlength";

    /// <summary>
    /// Gets the validation rules for maxlength attribute
    /// </summary>
    public override void Adapt(ValidationPropertyRules propertyRules)
    {
        var attribute = propertyRules.PropertyInfo.GetCustomAttribute<MaxLengthAttribute>();

        // The parameterless MaxLengthAttribute has Length -1, the largest length allowed, so
        // the client gets no maxlength rule for it.
        if (attribute == null || attribute.Length < 0)
        {
            return;
        }

        // Set rules
        propertyRules.Rules[RuleName] = attribute.Length;

        // A message is always produced, even without a custom ErrorMessage, so the default
        // annotation text is sent.
        propertyRules.Messages[RuleName] = attribute.FormatErrorMessage(propertyRules.DisplayName);
    }
}
