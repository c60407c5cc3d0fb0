using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Sysato.AspNetCore.MP.ClientValidation.Adapters;

/// <summary>
/// Class to build rules from DataAnnotation RequiredAttribute
/// </summary>
public class RequiredMPValidationRuleAdapter : MPValidationRuleAdapter
{
    private const string RuleName = "required";

    /// <summary>
    /// Gets the rule from the dataannotation
    /// </summary>
    public override void Adapt(ValidationPropertyRules propertyRules)
    {
        var attribute = propertyRules.PropertyInfo.GetCustomAttribute<RequiredAttribute>();

        if (attribute == null)
        {
            return;
        }

        // Set rules
        propertyRules.Rules[RuleName] = true;

        // Only custom messages are sent, and the client supplies the default required text.
        if (!string.IsNullOrWhiteSpace(attribute.ErrorMessage) || !string.IsNullOrWhiteSpace(attribute.ErrorMessageResourceName))
        {
            propertyRules.Messages[RuleName] = attribute.FormatErrorMessage(propertyRules.DisplayName);
        }
    }
}
