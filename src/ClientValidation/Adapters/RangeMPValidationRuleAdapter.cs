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

        // Only a numeric range becomes a client rule; a date or other typed range has no number
        // to compare against.
        if (attribute == null || !(attribute.OperandType.IsPrimitive || attribute.OperandType == typeof(decimal)))
        {
            return;
        }

        var ruleName = string.Empty;
        // RangeAttribute normally sets both bounds, so this branch is the usual case. Range(1, 10)
        // gives "range": [1, 10].
        if (attribute.Minimum != null && attribute.Maximum != null)
        {
            // Set rules
            propertyRules.Rules[RangeRuleName] = new[] { Convert.ToDouble(attribute.Minimum), Convert.ToDouble(attribute.Maximum) };
            ruleName = RangeRuleName;
        }
        else if (attribute.Maximum != null)
        {
            // Set rules
            propertyRules.Rules[MaxRuleName] = Convert.ToDouble(attribute.Maximum);
            ruleName = MaxRuleName;
        }
        else if (attribute.Minimum != null)
        {
            // Set rules
            propertyRules.Rules[MinRuleName] = Convert.ToDouble(attribute.Minimum);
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
