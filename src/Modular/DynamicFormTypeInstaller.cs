/*
 * During module installation, every type from context.EachType that carries DynamicFormAttribute
 * is handed to DynamicFormBuilder. Subclasses of a marked class are included too, because the
 * attribute lookup follows inheritance.
 */
using System.Reflection;
using Sysato.AspNetCore.MP.DynamicForm;
using Moonlit.App;

namespace Sysato.AspNetCore.MP.Modular
{
    public class DynamicFormTypeInstaller : IModuleInstaller
    {
        public void Install(IConfigureServicesContext context)
        {
            context.EachType(t =>
            {
                if (t.GetCustomAttribute<DynamicFormAttribute>() != null)
                {
                    DynamicFormBuilder.AddType(t);
                }
            });
        }
    }
}
