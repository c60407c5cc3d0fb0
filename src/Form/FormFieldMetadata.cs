/*
 * Describes one form field for the client: Type names the control and Params holds that control's
 * settings as an anonymous object.
 */
namespace Sysato.AspNetCore.MP.Form
{
    public class FormFieldMetadata
    {
        public string Field { get; set; }
        public string Label { get; set; }
        public string Type { get; set; }
        public object Params { get; set; }
        public bool Disabled { get; set; }

        public string Tips { get; set; }

        public bool IsHideLabel { get; set; }

        public string Prompt { get; set; }
    }
}
