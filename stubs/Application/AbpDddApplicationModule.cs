// Stand-in for ABP's Volo.Abp.Ddd.Application module (not served): registers each ApplicationService
// through a factory that sets its LazyServiceProvider.
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Services;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Application;

public class AbpDddApplicationModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddConventionalRegistrar(new ApplicationServiceConventionalRegistrar());
    }
}

public class ApplicationServiceConventionalRegistrar : ConventionalRegistrarBase
{
    public override void AddType(IServiceCollection services, Type type)
    {
        if (!typeof(ApplicationService).IsAssignableFrom(type) || type.IsAbstract || IsConventionalRegistrationDisabled(type))
        {
            return;
        }

        foreach (var serviceType in GetExposedServiceTypes(type))
        {
            services.AddTransient(serviceType, provider =>
            {
                var service = (ApplicationService)ActivatorUtilities.CreateInstance(provider, type);
                // Set here by hand; ABP fills this property through property injection instead.
                service.LazyServiceProvider = provider.GetRequiredService<IAbpLazyServiceProvider>();
                return service;
            });
        }
    }
}
