/*
 * Fluent editor for one group's field list; fields are found or created by exact key and appended
 * in the order they are first mentioned.
 */
using System;
using System.Linq;

namespace Sysato.AspNetCore.MP.Form
{
    public class FormGroupMetadataBuilder
    {
        private readonly FormGroupMetadata _metadata;
        private readonly FormMetadataBuilder _formBuilder;

        public FormGroupMetadataBuilder(FormMetadataBuilder formBuilder, FormGroupMetadata metadata)
        {
            _metadata = metadata;
            _formBuilder = formBuilder;
        }

        public FormGroupMetadataBuilder Field(string fieldName, Action<FormFieldMetadataBuilder> build)
        {
            // Keys compare exactly, so "userName" and "UserName" would be two separate fields.
            var field = _metadata.Fields.FirstOrDefault(x => x.Field == fieldName);
            if (field == null)
            {
                // A new field's label defaults to its key until Label is called.
                field = new FormFieldMetadata()
                {
                    Field = fieldName,
                    Label = fieldName
                };
                _metadata.Fields.Add(field);
            }

            var builder = new FormFieldMetadataBuilder(_formBuilder, this, field);
            build(builder);
            return this;
        }

        public void Add(FormFieldMetadata formFieldMetadata)
        {
            // There is no duplicate check, so the same field object can be added twice.
            _metadata.Fields.Add(formFieldMetadata);
        }

        public void Remove(FormFieldMetadata metadata)
        {
            // Removes the first element equal to the argument, which for this class means the same
            // reference; nothing happens when it is absent.
            _metadata.Fields.Remove(metadata);
        }
    }
}
