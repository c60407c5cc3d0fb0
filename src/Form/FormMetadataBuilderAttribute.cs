/*
 * Marks a class with a builder type, stored as BuilderType; the attribute may appear once per
 * class.
 */
using System;

namespace Sysato.AspNetCore.MP.Form
{
    [AttributeUsage(AttributeTargets.Class)]
    public class FormMetadataBuilderAttribute : Attribute
    {
        public Type BuilderType { get; }

        public FormMetadataBuilderAttribute(Type builderType)
        {
            BuilderType = builderType;
        }
    }
}
