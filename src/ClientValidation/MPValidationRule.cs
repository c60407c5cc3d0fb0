/*
 * Result of MPValidationBuilder.Build: per-property rules and messages, each keyed by camel-cased
 * property name.
 */
namespace Sysato.AspNetCore.MP.ClientValidation;

public class MPValidationRule
{
    public Dictionary<string, object> Rules { get; set; } = new Dictionary<string, object>();
    public Dictionary<string, object> Messages { get; set; } = new Dictionary<string, object>();
}
