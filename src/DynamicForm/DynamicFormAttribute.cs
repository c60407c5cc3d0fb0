/*
 * Marks a class for DynamicFormTypeInstaller, which passes such classes to DynamicFormBuilder;
 * Name is optional.
 */
using System;

namespace Sysato.AspNetCore.MP.DynamicForm
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DynamicFormAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
