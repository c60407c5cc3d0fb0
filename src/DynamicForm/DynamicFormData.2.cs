namespace Sysato.AspNetCore.MP.DynamicForm
{
    /// <summary>
    /// Describes one dynamic form: its name and its fields in the order the builder added them.
    /// </summary>
    public class DynamicFormData
    {
        public string Name { get; set; }

        public List<DynamicFormField> Fields { get; set; } = new List<DynamicFormField>();
    }
}
