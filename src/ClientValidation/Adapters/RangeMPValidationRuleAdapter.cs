using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Sysato.AspNetCore.MP.ClientValidation.Adapters;

/// <summary>
/// Class to build rules from DataAnnotation RangeAttribute
/// </summary>
public class RangeMPValidationRuleAdapter : MPValidationRuleAdapter
{
    const string MinRuleName = "min";
    const string MaxRuleName = "max";
    const string RangeRuleName = "range";

    /// <summary>
    /// Gets the validation rules for range attribute
    /// </summary>
    public override void Adapt(ValidationPropertyRules propertyRules)
    {
        // Get the data annotation
        var attribute = propertyRules.PropertyInfo.GetCustomAttribute<RangeAttribute>();

        if (attribute == null)
        {
            return;
        }

        var ruleName = string.Empty;
        // RangeAttribute normally sets both bounds, so this branch is the usual case. Range(1, 10)
        // gives "range": [1, 10].
        if (attribute.Minimum != null && attribute.Maximum != null)
        {
            // Set rules
            propertyRules.Rules[RangeRuleName] = new[] { Convert.ToDecimal(attribute.Minimum), Convert.ToDecimal(attribute.Maximum) };
            ruleName = RangeRuleName;
        }
        else if (attribute.Maximum != null)
        {
            // Set rules
            propertyRules.Rules[MaxRuleName] = Convert.ToDecimal(attribute.Maximum);
            ruleName = MaxRuleName;
        }
        else if (attribute.Minimum != null)
        {
            // Set rules
            propertyRules.Rules[MinRuleName] = Convert.ToDecimal(attribute.Minimum);
            ruleName = MinRuleName;
        }

        // Only custom messages are sent, so the client uses its own default text otherwise. If no
        // bound was set, the message goes under an empty rule key.
        if (!string.IsNullOrWhiteSpace(attribute.ErrorMessage) || !string.IsNullOrWhiteSpace(attribute.ErrorMessageResourceName))
        {
            propertyRules.Messages[ruleName] = attribute.FormatErrorMessage(propertyRules.DisplayName);
        }
    }
}
