/*
 * Defines DgzPilePipe, a row keyed by PilePipeID that keeps an OrderNo and three names beside a
 * Guid for each. It also declares its repository interface and a CRUD service contract keyed by
 * the DgzPilePipeKey wrapper.
 */
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.SolsaVo.Records.Dtos;

namespace Zalvotia.Ics.SolsaVo.Records;

public class DgzPilePipe : Entity
{
    public long PilePipeID { get; set; }
    public string OrderNo { get; set; }
    public string ProjectInfoName { get; set; }
    public string ProjectName { get; set; }
    public string SubProjectName { get; set; }
    /// <summary>
    /// The tests expect these to equal an order's ProjectId, UnitProjectId and PartProjectId
    /// whenever ProjectInfoName, ProjectName and SubProjectName equal its ProjectName,
    /// UnitProjectName and PartProjectName.
    /// </summary>
    public Guid ProjectInfoID { get; set; }
    public Guid ProjectID { get; set; }
    public Guid SubProjectID { get; set; }

    public override object[] GetKeys() => new object[] { PilePipeID };
}

public interface IDgzPilePipeRepository : IRepository<DgzPilePipe>
{
}

public interface IDgzPilePipeAppService : ICrudAppService<DgzPilePipeDto, DgzPilePipeKey, DgzPilePipeRequestDto, CreateDgzPilePipeDto, UpdateDgzPilePipeDto>
{
}
