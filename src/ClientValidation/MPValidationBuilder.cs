/*
 * Turns the data-annotation attributes on a type's public settable properties into one client rule
 * set. The constructor registers the required, range, minlength and maxlength adapters in that
 * order, and AddAdapter appends more. Build walks the properties, fills one
 * ValidationPropertyRules per property and runs every adapter on it. Each adapter writes into the
 * same Rules and Messages dictionaries. A property that ends with rules is copied into the result
 * under its camel-cased name.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

using Sysato.AspNetCore.MP.ClientValidation.Adapters;

using Moonlit.DependencyInjection;

using Newtonsoft.Json.Serialization;

namespace Sysato.AspNetCore.MP.ClientValidation;

public class MPValidationBuilder : ISingletonDependency, IDisposable
{
    readonly List<MPValidationRuleAdapter> _adapters = new List<MPValidationRuleAdapter>();

    readonly CamelCasePropertyNamesContractResolver _nameResolver = new CamelCasePropertyNamesContractResolver();

    public MPValidationBuilder()
    {
        AddAdapter(new RequiredMPValidationRuleAdapter());
        AddAdapter(new RangeMPValidationRuleAdapter());
        AddAdapter(new MinLengthMPValidationRuleAdapter());
        AddAdapter(new MaxLengthMPValidationRuleAdapter());
    }

    public void AddAdapter(MPValidationRuleAdapter validationRuleAdapter)
    {
        _adapters.Add(validationRuleAdapter);
    }

    public IEnumerable<MPValidationRuleAdapter> GetAdapters()
    {
        return _adapters;
    }

    public void Dispose()
    {
    }

    public MPValidationRule Build(Type type)
    {
        var rule = new MPValidationRule();
        this.CreateValidateProperties(type, rule);

        // Check if any property has been validated
        if (rule.Rules.Count == 0)
        {
            // Null rather than an empty rule set, so callers such as MpController leave rule-less
            // types out entirely.
            return null;
        }

        return rule;
    }

    void CreateValidateProperties(Type type, MPValidationRule objectRule)
    {
        // GetSetMethod() with no argument returns only a public setter, so read-only properties
        // and properties with private setters get no rules.
        foreach (var propInfo in type.GetProperties().Where(x => x.GetSetMethod() != null).ToList())
        {
            // create rule for given model property
            var ruleItem = new ValidationPropertyRules();
            ruleItem.PropertyInfo = propInfo;
            // Camel-cases the key the client sees, e.g. "UserName" becomes "userName".
            ruleItem.PropertyName = _nameResolver.GetResolvedPropertyName(propInfo.Name);
            ruleItem.DisplayName = propInfo.Name;
            var dp = propInfo.GetCustomAttribute<DisplayAttribute>();
            if (dp != null)
            {
                // This name is what FormatErrorMessage puts into the messages, so a
                // DisplayAttribute name takes the place of the raw property name.
                ruleItem.DisplayName = dp.GetName();
            }

            // Adapters run in registration order and write by indexer, so a later adapter using an
            // existing rule name overwrites the earlier entry.
            foreach (var adapter in GetAdapters())
            {
                adapter.Adapt(ruleItem);
            }

            if (ruleItem.Rules.Any())
            {
                objectRule.Rules.Add(ruleItem.PropertyName, ruleItem.Rules);
                // Required and range write a message only when a custom message or resource name
                // is set, so this dictionary can stay empty while rules exist.
                if (ruleItem.Messages.Any())
                {
                    objectRule.Messages.Add(ruleItem.PropertyName, ruleItem.Messages);
                }
            }
        }
    }
}
