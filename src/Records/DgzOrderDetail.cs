/*
 * Defines DgzOrderDetail, a row keyed by DetailID that carries an OrderID, with its repository
 * interface and a CRUD service contract whose key is the DgzOrderDetailKey wrapper, not a bare
 * long.
 */
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.SolsaVo.Records.Dtos;

namespace Zalvotia.Ics.SolsaVo.Records;

public class DgzOrderDetail : Entity
{
    public long DetailID { get; set; }
    public long OrderID { get; set; }

    /// <summary>
    /// GetKeys has to name the same property that SolsaVoDbContext configures as the key.
    /// </summary>
    public override object[] GetKeys() => new object[] { DetailID };
}

public interface IDgzOrderDetailRepository : IRepository<DgzOrderDetail>
{
}

public interface IDgzOrderDetailAppService : ICrudAppService<DgzOrderDetailDto, DgzOrderDetailKey, DgzOrderDetailRequestDto, CreateDgzOrderDetailDto, UpdateDgzOrderDetailDto>
{
}
