// Stand-in for ABP's permission checker (Volo.Abp.Authorization, not served): grants every name,
// unless a host or test registered its own IPermissionChecker first.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Authorization.Permissions;

public interface IPermissionChecker
{
    Task<bool> IsGrantedAsync(string name);
}

[Dependency(TryRegister = true)]
public class AlwaysAllowPermissionChecker : IPermissionChecker, ISingletonDependency
{
    public Task<bool> IsGrantedAsync(string name) => Task.FromResult(true);
}
