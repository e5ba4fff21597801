/*
 * Exposes create, read, list, update and delete operations for order detail records, keyed by a
 * DgzOrderDetailKey whose DetailID alone identifies a row. The generic base class drives each
 * operation. It calls the overrides here to look up, delete and sort rows by DetailID, and checks
 * the permission names in the policy properties before acting. Creating with a DetailID that is
 * already stored becomes an update of that row, so repeated submissions of the same detail do not
 * add copies. Lists are narrowed to one order through the request's OrderId.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.SolsaVo.Records.Dtos;
using Volo.Abp.Linq;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.SolsaVo.Records;

public class DgzOrderDetailAppService : AbstractKeyCrudAppService<DgzOrderDetail, DgzOrderDetailDto, DgzOrderDetailKey, DgzOrderDetailRequestDto, CreateDgzOrderDetailDto, UpdateDgzOrderDetailDto>, IDgzOrderDetailAppService
{
    private readonly IDgzOrderDetailRepository _repository;
    protected override string GetPolicyName { get; set; } = "SolsaVo.DgzOrderDetail";
    protected override string GetListPolicyName { get; set; } = "SolsaVo.DgzOrderDetail";
    protected override string CreatePolicyName { get; set; } = "SolsaVo.DgzOrderDetail.Create";
    protected override string UpdatePolicyName { get; set; } = "SolsaVo.DgzOrderDetail.Update";
    protected override string DeletePolicyName { get; set; } = "SolsaVo.DgzOrderDetail.Delete";

    public DgzOrderDetailAppService(IDgzOrderDetailRepository repository)
        : base(repository)
    {
        _repository = repository;
    }

    protected override Task DeleteByIdAsync(DgzOrderDetailKey id)
    {
        return _repository.DeleteAsync(e => e.DetailID == id.DetailID);
    }

    protected override async Task<DgzOrderDetail> GetEntityByIdAsync(DgzOrderDetailKey id)
    {
        // Loads the row with its related details included and yields null when no row has that
        // DetailID.
        return await AsyncExecuter.FirstOrDefaultAsync(
        (await _repository.WithDetailsAsync()).Where(e => e.DetailID == id.DetailID)
    );
    }

    protected override IQueryable<DgzOrderDetail> ApplyDefaultSorting(IQueryable<DgzOrderDetail> query)
    {
        // The base class uses this when the request gives no sorting, so pages follow DetailID
        // order.
        return query.OrderBy(e => e.DetailID);
    }


    /// <summary>
    /// 创建DGZ订单详细数据，已存在相同明细ID时更新该条数据
    /// </summary>
    public override async Task<DgzOrderDetailDto> CreateAsync(CreateDgzOrderDetailDto input)
    {
        var obj = await _repository.FindAsync(x => x.DetailID == input.DetailID);
        if (obj == null)
        {
            return await base.CreateAsync(input);
        }
        else
        {
            // An existing row goes through the base update path, so the update permission is
            // checked here rather than the create one.
            return await base.UpdateAsync(new DgzOrderDetailKey() { DetailID = input.DetailID }, input);
        }
    }

    protected override async Task<IQueryable<DgzOrderDetail>> CreateFilteredQueryAsync(DgzOrderDetailRequestDto input)
    {
        var query = await base.CreateFilteredQueryAsync(input);
        // The base filtering runs first, then rows are kept only where OrderID equals the
        // request's OrderId.
        return query.Where(x => x.OrderID == input.OrderId);
    }
}
