/*
 * Fluent editor for one field's metadata, created by a group builder or by the form builder. Each
 * control method replaces Type and Params as a whole, so when two are called the last one wins.
 * The builder keeps links to the form builder and the group builder so that the field can be
 * removed from its group or moved to another one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moonlit.Domain;

namespace Sysato.AspNetCore.MP.Form
{
    public class FormFieldMetadataBuilder
    {
        private readonly FormMetadataBuilder _formMetadataBuilder;
        private readonly FormGroupMetadataBuilder _groupMetadataBuilder;
        private readonly FormFieldMetadata _metadata;

        public FormFieldMetadataBuilder(
            FormMetadataBuilder formMetadataBuilder,
            FormGroupMetadataBuilder groupMetadataBuilder,
            FormFieldMetadata metadata)
        {
            _formMetadataBuilder = formMetadataBuilder;
            _groupMetadataBuilder = groupMetadataBuilder;
            _metadata = metadata;
        }

        public FormFieldMetadataBuilder Label(string label)
        {
            // A null label becomes an empty string, so a missing display name shows a blank label
            // rather than the field key.
            _metadata.Label = label ?? "";
            return this;
        }

        public FormFieldMetadataBuilder Disabled()
        {
            _metadata.Disabled = true;
            return this;
        }

        public FormFieldMetadataBuilder Switch()
        {
            _metadata.Type = "switch";
            _metadata.Params = new { };
            return this;
        }

        public FormFieldMetadataBuilder Remove()
        {
            // Removes the field, matched by reference, from the group this builder was created
            // for; if the field sits in another group, nothing happens.
            _groupMetadataBuilder.Remove(_metadata);
            return this;
        }

        public FormFieldMetadataBuilder Image(string imageType, int imageCount)
        {
            _metadata.Type = "image";
            _metadata.Params = new {imageType, imageCount};
            return this;
        }

        public FormFieldMetadataBuilder Textarea(int length)
        {
            _metadata.Type = "textarea";
            // Textarea, Tag and CheckboxGroup set IsHideLabel, and no control method clears it, so
            // switching to another control afterwards keeps the label hidden.
            _metadata.IsHideLabel = true;
            _metadata.Params = new {maxlen = length};
            return this;
        }

        public FormFieldMetadataBuilder Tag(bool closable)
        {
            _metadata.Type = "tag";
            _metadata.IsHideLabel = true;
            _metadata.Params = new {closable};
            return this;
        }

        public FormFieldMetadataBuilder DatePicker(DateTime min, DateTime max)
        {
            ControlType("datepicker");
            // DatePicker bounds stay DateTime values and are written by the JSON serializer
            // settings, while DateTimePicker formats them as text first.
            Params(new {min, max});
            return this;
        }

        public FormFieldMetadataBuilder DateTimePicker(DateTime min, DateTime max)
        {
            ControlType("datetimepicker");
            Params(new {min = min.ToString("yyyy-MM-dd HH:mm:ss"), max = max.ToString("yyyy-MM-dd HH:mm:ss")});
            return this;
        }

        private FormFieldMetadataBuilder Params(object obj)
        {
            _metadata.Params = obj;
            return this;
        }

        private FormFieldMetadataBuilder ControlType(string type)
        {
            _metadata.Type = type;
            return this;
        }

        public FormFieldMetadataBuilder CheckboxGroup(IList<FormCheckboxItem> items)
        {
            ControlType("checkboxgroup");
            HideLabel(true);
            Params(new {items});
            return this;
        }

        private void HideLabel(bool hide)
        {
            _metadata.IsHideLabel = hide;
        }

        /// <summary>
        /// Maps each Enumeration to a radio item, using Name as the text and Id as a string value;
        /// this overload returns void, so it cannot be chained.
        /// </summary>
        public void RadioGroup<T>(List<T> items)
            where T : Enumeration
        {
            var itemObjs = items.Select(x => new FormRadioItem()
            {
                Text = x.Name,
                Value = x.Id.ToString()
            }).ToList();
            RadioGroup(itemObjs);
        }

        public FormFieldMetadataBuilder RadioGroup(List<FormRadioItem> radioItems)
        {
            ControlType("radiogroup");
            Params(new {items = radioItems});
            return this;
        }

        public FormFieldMetadataBuilder SelectList(List<FormSelectListItem> listItems)
        {
            _metadata.Type = "selectlist";
            _metadata.Params = new {items = listItems};
            return this;
        }

        public FormFieldMetadataBuilder Textbox(int maxLen)
        {
            _metadata.Type = "textbox";
            // For example, Textbox(50) yields Type textbox and Params { maxLength = 50 }.
            _metadata.Params = new {maxLength = maxLen};
            return this;
        }

        public FormFieldMetadataBuilder ChangeGroup(string groupName)
        {
            // Detaching first keeps the field out of two groups at once; if no group has the given
            // title, the target group is created at the end of the form.
            _formMetadataBuilder.Disconnect(_metadata);
            _formMetadataBuilder.Group(groupName, (b) => { b.Add(_metadata); });
            return this;
        }

        public FormFieldMetadataBuilder Tips(string desc)
        {
            _metadata.Tips = desc ?? "";
            return this;
        }

        public FormFieldMetadataBuilder Prompt(string prompt)
        {
            _metadata.Prompt = prompt ?? "";
            return this;
        }
    }
}
