// Stand-in for ABP's ApplicationService (Volo.Abp.Ddd.Application, not served).
using Volo.Abp.Authorization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Linq;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.Application.Services;

public abstract class ApplicationService
{
    public IAbpLazyServiceProvider LazyServiceProvider { get; set; }

    protected Type LocalizationResource { get; set; }

    protected Type ObjectMapperContext { get; set; }

    protected IObjectMapper ObjectMapper => ObjectMapperContext == null
        ? LazyServiceProvider.LazyGetRequiredService<IObjectMapper>()
        : (IObjectMapper)LazyServiceProvider.LazyGetRequiredService(typeof(IObjectMapper<>).MakeGenericType(ObjectMapperContext));

    protected IAsyncQueryableExecuter AsyncExecuter => LazyServiceProvider.LazyGetRequiredService<IAsyncQueryableExecuter>();

    /// <summary>
    /// ABP checks the name as a policy through its authorization service; this stub asks
    /// IPermissionChecker directly. Both skip a null or empty name.
    /// </summary>
    protected virtual async Task CheckPolicyAsync(string policyName)
    {
        if (!string.IsNullOrEmpty(policyName) &&
            !await LazyServiceProvider.LazyGetRequiredService<IPermissionChecker>().IsGrantedAsync(policyName))
        {
            throw new AbpAuthorizationException($"Permission {policyName} is not granted.");
        }
    }
}
