/*
 * Contract for the builders that FormController resolves from FormMetadataBuilderAttribute and
 * calls per request.
 */
namespace Sysato.AspNetCore.MP.Form;

public interface IFormMetadataBuilder
{
    FormMetadata Build();
}
