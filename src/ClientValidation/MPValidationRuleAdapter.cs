/*
 * Defines the adapter contract and the per-property work item. MPValidationBuilder sets
 * PropertyInfo and the names, then each Adapt call reads attributes from PropertyInfo and adds
 * entries to Rules and Messages under its rule name.
 */
using System.Reflection;

namespace Sysato.AspNetCore.MP.ClientValidation;

public abstract class MPValidationRuleAdapter
{
    public abstract void Adapt(ValidationPropertyRules propertyRules);
}

public class ValidationPropertyRules
{
    public PropertyInfo PropertyInfo { get; set; }

    public string PropertyName { get; set; }

    public string DisplayName { get; set; }

    public Dictionary<string, object> Rules { get; } = new Dictionary<string, object>();

    public Dictionary<string, string> Messages { get; } = new Dictionary<string, string>();
}
