/*
 * Defines DgzOrderInfo, an order row keyed by OrderID that keeps three names beside a Guid for
 * each. Its repository interface and a CRUD service contract keyed by the DgzOrderInfoKey wrapper
 * sit alongside it.
 */
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.SolsaVo.Records.Dtos;

namespace Zalvotia.Ics.SolsaVo.Records;

public class DgzOrderInfo : Entity
{
    public long OrderID { get; set; }
    public string OrderNo { get; set; }
    public string ProjectName { get; set; }
    public string UnitProjectName { get; set; }
    public string PartProjectName { get; set; }
    /// <summary>
    /// The Guids stay Guid.Empty unless set; the tests expect a save to fill all three with the ids
    /// the project services give for the three names.
    /// </summary>
    public Guid ProjectId { get; set; }
    public Guid UnitProjectId { get; set; }
    public Guid PartProjectId { get; set; }

    public override object[] GetKeys() => new object[] { OrderID };
}

public interface IDgzOrderInfoRepository : IRepository<DgzOrderInfo>
{
}

public interface IDgzOrderInfoAppService : ICrudAppService<DgzOrderInfoDto, DgzOrderInfoKey, DgzOrderInfoRequestDto, CreateDgzOrderInfoDto, UpdateDgzOrderInfoDto>
{
}
