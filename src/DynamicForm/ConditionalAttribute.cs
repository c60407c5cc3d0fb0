/*
 * Gives a dynamic form field the client-side condition under which it shows; DynamicFormBuilder
 * copies it to the field's Conditional.
 */
using System;

namespace Sysato.AspNetCore.MP.DynamicForm
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ConditionalAttribute : Attribute
    {
        public ConditionalAttribute(string conditional)
        {
            Conditional = conditional;
        }

        public string Conditional { get; }
    }
}
