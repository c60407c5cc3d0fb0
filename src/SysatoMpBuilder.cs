using Microsoft.Extensions.DependencyInjection;

namespace Sysato.AspNetCore.MP
{
    public class SysatoMpBuilder : ISysatoMpBuilder
    {
        public SysatoMpBuilder(IServiceCollection services)
        {
            Services = services;
        }

        public IServiceCollection Services { get; }
    }
}
