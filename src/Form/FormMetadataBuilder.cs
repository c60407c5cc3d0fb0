/*
 * Builds a form description from a model type and lets callers adjust it. Create reflects over the
 * type's readable and writable public properties and places each one in a single default group
 * under a camel-cased key. It also picks a first control from the property's type and attributes.
 * Callers then look up fields by key through Field or Group and reshape them with
 * FormFieldMetadataBuilder; Build returns the same metadata the builder is still editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Moonlit;
using Newtonsoft.Json.Serialization;

namespace Sysato.AspNetCore.MP.Form
{
    public class FormMetadataBuilder
    {
        private FormMetadata _metadata;
        private readonly NamingStrategy _namingStrategy;

        public FormMetadataBuilder(FormMetadata metadata, NamingStrategy namingStrategy)
        {
            _metadata = metadata;
            _namingStrategy = namingStrategy;
        }

        public static FormMetadataBuilder<T> Create<T>()
        {
            // The generic builder is returned so that fields can be named by lambda as well as by
            // string.
            var builder = new FormMetadataBuilder<T>(new FormMetadata(), new CamelCaseNamingStrategy());
            InitBuilder(typeof(T), builder);
            return builder;
        }

        public static FormMetadataBuilder Create(Type t)
        {
            var builder = new FormMetadataBuilder(new FormMetadata(), new CamelCaseNamingStrategy());
            InitBuilder(t, builder);
            return builder;
        }

        private static void InitBuilder(Type t, FormMetadataBuilder formMetadataBuilder)
        {
            // Only public properties with both a getter and a setter are taken, in the order
            // reflection reports them.
            var props = t.GetProperties().Where(x => x.CanRead && x.CanWrite).ToList();
            foreach (var property in props)
            {
                // Every property goes to the same default group: the first call creates it and
                // later calls find it by title.
                formMetadataBuilder.Group("基础信息", (g) =>
                {
                    var displayAttr = property.GetCustomAttribute<DisplayAttribute>();
                    // Keys are camel-cased, so a property UserName becomes the field userName.
                    g.Field(formMetadataBuilder.GetPropertyName(property.Name), f =>
                    {
                        // DisplayAttribute.GetName returns null when Name is unset, and Label
                        // turns that null into an empty string, so a Display attribute with only
                        // Description blanks the default label.
                        if (displayAttr != null)
                        {
                            f.Label(displayAttr.GetName());
                            f.Tips(displayAttr.GetDescription());
                            f.Prompt(displayAttr.GetPrompt());
                        }

                        // Only bool, DateTime and their nullable forms get a control here; other
                        // properties keep a null Type and Params.
                        if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?))
                        {
                            f.Switch();
                        }

                        // A DateTime whose DataType is neither Date nor DateTime also gets no
                        // control.
                        if (property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTime?))
                        {
                            var dataTypeAttr = property.GetCustomAttribute<DataTypeAttribute>();
                            // GetDataTypeName gives "Date" for DataType.Date and "DateTime" for
                            // DataType.DateTime.
                            if (dataTypeAttr?.GetDataTypeName() == "Date")
                            {
                                var rangeAttr = property.GetCustomAttribute<RangeAttribute>();
                                // Without a RangeAttribute, the picker spans from today to one
                                // year after today.
                                DateTime min = DateTime.Today,
                                    max = DateTime.Today.AddYears(1);
                                if (rangeAttr != null)
                                {
                                    // Range bounds are read through ToString and DateTime.Parse,
                                    // so they must be parsable date text; a missing bound falls
                                    // back to the default.
                                    min = DateTime.Parse(rangeAttr.Minimum?.ToString() ?? DateTime.Today.ToString("yyyy-MM-dd"));
                                    max = DateTime.Parse(rangeAttr.Maximum?.ToString() ?? DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"));
                                }

                                f.DatePicker(min, max);
                            }

                            if (dataTypeAttr?.GetDataTypeName() == "DateTime")
                            {
                                var rangeAttr = property.GetCustomAttribute<RangeAttribute>();
                                DateTime min = DateTime.Today,
                                    max = DateTime.Today.AddYears(1);
                                if (rangeAttr != null)
                                {
                                    min = DateTime.Parse(rangeAttr.Minimum?.ToString() ?? DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss"));
                                    max = DateTime.Parse(rangeAttr.Maximum?.ToString() ?? DateTime.Today.AddYears(1).ToString("yyyy-MM-dd HH:mm:ss"));
                                }

                                f.DateTimePicker(min, max);
                            }
                        }
                    });
                });
            }
        }
        
        /// <summary>
        /// The generic Field overload uses this to turn member names into keys.
        /// </summary>
        protected string GetPropertyName(string propertyName)
        {
            return _namingStrategy.GetPropertyName(propertyName, false);
        }

        public FormMetadataBuilder Field(string propertyName, Action<FormFieldMetadataBuilder> build)
        {
            // Edits the first field whose key matches exactly, such as userName and not UserName;
            // the group builder passed along is bound to the group where the field was found.
            foreach (var g in _metadata.Fields)
            {
                foreach (var f in g.Fields)
                {
                    if (f.Field == propertyName)
                    {
                        var builder =
                            new FormFieldMetadataBuilder(this, new FormGroupMetadataBuilder(this, g), f);
                        build(builder);
                        return this;
                    }
                }
            }

            // An unknown key throws MoonlitValidationException instead of creating a field.
            throw new MoonlitValidationException("找不到字段 " + propertyName);
        }

        public FormMetadataBuilder Group(string title, Action<FormGroupMetadataBuilder> build = null)
        {
            // Titles compare exactly, and a new group is added at the end of the form.
            var group = _metadata.Fields.FirstOrDefault(x => x.Title == title);
            if (group == null)
            {
                group = new FormGroupMetadata()
                {
                    Title = title
                };
                _metadata.Fields.Add(group);
            }

            var builder = new FormGroupMetadataBuilder(this, group);
            if (build != null)
            {
                build(builder);
            }

            return this;
        }

        public FormMetadata Build()
        {
            return _metadata;
        }

        /// <summary>
        /// 脱离关系， 主要用于 ChangeGroup
        /// </summary>
        /// <param name="metadata"></param>
        public void Disconnect(FormFieldMetadata metadata)
        {
            foreach (var formGroupMetadata in _metadata.Fields)
            {
                foreach (var formFieldMetadata in formGroupMetadata.Fields)
                {
                    // The field is matched by reference, and returning right after the removal
                    // matters, because changing a list inside foreach would make the next step
                    // throw InvalidOperationException.
                    if (formFieldMetadata == metadata)
                    {
                        formGroupMetadata.Fields.Remove(formFieldMetadata);
                        return;
                    }
                }
            }
        }
    }

    public class FormMetadataBuilder<TSource> : FormMetadataBuilder
    {
        public FormMetadataBuilder<TSource> Field(System.Linq.Expressions.Expression<Func<TSource, object>> p,
            Action<FormFieldMetadataBuilder> build)
        {
            // Unwraps the boxing conversion that an object lambda adds to a value-type member, so
            // x => x.Age works for an int Age.
            var fieldName = GetField(p.Body);
            fieldName = GetPropertyName(fieldName);
            Field(fieldName, build);
            return this;
        }

        /// <summary>
        /// This hides the base method only to keep the generic type for chaining; a call through a
        /// FormMetadataBuilder reference returns the base type.
        /// </summary>
        public new FormMetadataBuilder<TSource> Group(string title, Action<FormGroupMetadataBuilder> build = null)
        {
            base.Group(title, build);
            return this;
        }

        protected static string GetField(System.Linq.Expressions.Expression expression)
        {
            // For a nested access such as x => x.Address.City, only City is returned; other
            // expression shapes give null.
            if (expression is System.Linq.Expressions.UnaryExpression unary)
            {
                return GetField(unary.Operand);
            }
            else if (expression is System.Linq.Expressions.MemberExpression memberExpression)
            {
                return memberExpression.Member.Name;
            }

            return null;
        }

        public FormMetadataBuilder(FormMetadata metadata, NamingStrategy namingStrategy) : base(metadata,
            namingStrategy)
        {
        }
    }
}
