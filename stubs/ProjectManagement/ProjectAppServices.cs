// Stand-in for the project services of Zalvotia.Ics.ProjectManagement, a module of this product that cannot
// be had: finds or creates each entry in memory by tenant, name and parent ids.
using System.Collections.Concurrent;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;
using Zalvotia.Ics.ProjectManagement.Projects.Dtos;

namespace Zalvotia.Ics.ProjectManagement.Projects;

public interface IProjectInfoAppService
{
    Task<ProjectInfoDto> GetOrCreateAsync(Guid tenantId, CreateUpdateProjectInfoDto input);
}

public interface IUnitProjectAppService
{
    Task<UnitProjectDto> GetOrCreateAsync(Guid tenantId, CreateUnitProjectDto input);
}

public interface IPartProjectAppService
{
    Task<PartProjectDto> GetOrCreateAsync(Guid tenantId, CreatePartProjectDto input);
}

[ExposeServices(typeof(IProjectInfoAppService), typeof(IUnitProjectAppService), typeof(IPartProjectAppService))]
public class InMemoryProjectAppService : IProjectInfoAppService, IUnitProjectAppService, IPartProjectAppService, ISingletonDependency
{
    private readonly ConcurrentDictionary<(Guid TenantId, Guid ProjectId, Guid UnitProjectId, string Name), Guid> _ids = new();

    public Task<ProjectInfoDto> GetOrCreateAsync(Guid tenantId, CreateUpdateProjectInfoDto input)
    {
        return Task.FromResult(new ProjectInfoDto { Id = GetOrCreateId(tenantId, Guid.Empty, Guid.Empty, input.Name) });
    }

    public Task<UnitProjectDto> GetOrCreateAsync(Guid tenantId, CreateUnitProjectDto input)
    {
        var id = GetOrCreateId(tenantId, input.ProjectId, Guid.Empty, input.Name);
        return Task.FromResult(new UnitProjectDto { Id = id, ProjectId = input.ProjectId });
    }

    public Task<PartProjectDto> GetOrCreateAsync(Guid tenantId, CreatePartProjectDto input)
    {
        var id = GetOrCreateId(tenantId, input.ProjectId, input.UnitProjectId, input.Name);
        return Task.FromResult(new PartProjectDto { Id = id, ProjectId = input.ProjectId, UnitProjectId = input.UnitProjectId });
    }

    private Guid GetOrCreateId(Guid tenantId, Guid projectId, Guid unitProjectId, string name)
    {
        return _ids.GetOrAdd((tenantId, projectId, unitProjectId, name), _ => Guid.NewGuid());
    }
}

public class ProjectManagementApplicationModule : AbpModule
{
}
