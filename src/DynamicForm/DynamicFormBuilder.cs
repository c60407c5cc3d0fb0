/*
 * Turns registered model types into form descriptions for the client. AddType stores types in a
 * static list, and CreateAll builds one form per stored type, in order, on every call. Create
 * takes the form name from DynamicFormAttribute and adds one field per readable public property.
 * Label, tips and group come from DisplayAttribute and the required flag from RequiredAttribute.
 * The control is the first ControlAttribute found, or else a default picked by setter and property
 * type.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Sysato.AspNetCore.MP.DynamicForm.Controls;
using Newtonsoft.Json.Serialization;

namespace Sysato.AspNetCore.MP.DynamicForm;

public static class DynamicFormBuilder
{
    static NamingStrategy _namingStrategy = new CamelCaseNamingStrategy();
    static List<Type> _types = new List<Type>();

    public static List<DynamicFormData> CreateAll()
    {
        return _types.Select(Create).ToList();
    }

    public static DynamicFormData Create<T>()
    {
        return Create(typeof(T));
    }

    public static DynamicFormData Create(Type t)
    {
        var form = new DynamicFormData();
        // Every type passed here must carry DynamicFormAttribute, because fa is read without a
        // null check.
        var fa = t.GetCustomAttribute<DynamicFormAttribute>();
        // Without an explicit name the type name is camel-cased, e.g. "UserProfile" becomes
        // "userProfile".
        form.Name = fa.Name ?? _namingStrategy.GetPropertyName(t.Name, false);

        // Inherited properties sort first (key 0) and ones declared on t after them (key 1);
        // OrderBy is stable, so reflection order holds within each group.
        foreach (var p in t.GetProperties().Where(x => x.CanRead).ToList()
            .OrderBy(x => x.DeclaringType == t ? 1 : 0))
        {
            var dp = p.GetCustomAttribute<DisplayAttribute>();
            var propName = _namingStrategy.GetPropertyName(p.Name, false);
            var formField = new DynamicFormField();
            form.Fields.Add(formField);
            formField.Key = _namingStrategy.GetPropertyName(p.Name, false);
            formField.Conditional = p.GetCustomAttribute<ConditionalAttribute>()?.Conditional;
            if (dp != null)
            {
                formField.Label = dp.GetName();
                formField.Tips = dp.GetDescription();
                // A DisplayAttribute without GroupName yields an empty group rather than null.
                formField.Group = dp.GetGroupName() ?? "";
            }
            else
            {
                formField.Label = propName;
            }

            if (p.GetCustomAttribute<RequiredAttribute>() != null)
            {
                formField.IsRequired = true;
            }

            // Properties with no setter or a non-public one become disabled fields.
            if (p.GetSetMethod()?.IsPublic != true)
            {
                formField.Disabled = true;
            }

            var cAttr = p.GetCustomAttributes().OfType<ControlAttribute>().FirstOrDefault();
            if (cAttr != null)
            {
                formField.SetControl(cAttr);
            }
            else
            {
                // Type-based defaults run after the textbox and override it, so a read-only bool
                // or DateTime still gets a switch or picker, while a read-only string gets no
                // control.
                if (p.GetSetMethod()?.IsPublic == true)
                {
                    formField.SetControl(new TextboxAttribute());
                }

                if (p.PropertyType == typeof(bool) || p.PropertyType == typeof(bool?))
                {
                    formField.SetControl(new SwitchAttribute());
                }
                else if (p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?))
                {
                    // Only [DataType(DataType.Date)] reports "Date" here; other data types and no
                    // attribute fall through to the date-time picker.
                    if (p.GetCustomAttribute<DataTypeAttribute>()?.GetDataTypeName() == "Date")
                    {
                        formField.SetControl(new DateAttribute());
                    }
                    else
                    {
                        formField.SetControl(new DateTimeAttribute());
                    }
                }
            }
        }

        return form;
    }

    public static void AddType(Type type)
    {
        _types.Add(type);
    }
}
