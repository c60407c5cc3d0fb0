/*
 * Exposes the service collection so setup code can register services on it.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.AspNetCore.MP;

public interface ISysatoMpBuilder
{
    public IServiceCollection Services { get; }
}
