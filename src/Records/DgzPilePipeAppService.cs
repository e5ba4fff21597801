/*
 * Exposes create, read, list, update and delete operations for pile pipe records keyed by
 * PilePipeID, with each operation guarded by its own permission name. Listing narrows the base
 * query by optional project IDs and an order-number substring, then sorts by PilePipeID by
 * default. CreateAsync first resolves or creates the project info, unit project and part project
 * under a fixed tenant, in that order, since each level needs the ID of the one before. It writes
 * the resolved IDs onto the input, then inserts a new record or updates the one that already has
 * the same PilePipeID.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.ProjectManagement.Projects;
using Zalvotia.Ics.ProjectManagement.Projects.Dtos;
using Zalvotia.Ics.SolsaVo.Records.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SolsaVo.Records
{
    /// <summary>
    /// 清桩图DGZ桩管管理 应用服务类
    /// <para>业务类的应用服务类，适合单一主键业务类使用</para>
    /// </summary>
    public class DgzPilePipeAppService : AbstractKeyCrudAppService<
        DgzPilePipe, DgzPilePipeDto, DgzPilePipeKey,
     DgzPilePipeRequestDto, CreateDgzPilePipeDto, UpdateDgzPilePipeDto>, IDgzPilePipeAppService
    {
        // 单一主键的仓储对象  
        private readonly IDgzPilePipeRepository _repository;
        /// <summary>
        /// These three project services are used only by CreateAsync to resolve the project
        /// hierarchy.
        /// </summary>
        private readonly IProjectInfoAppService _projectService;
        private readonly IUnitProjectAppService _unitProjectService;
        private readonly IPartProjectAppService _partProjectService;
        // 获取单一信息的 权限名，为空表示不检查权限  
        protected override string GetPolicyName { get; set; } = "SolsaVo.DgzPilePipe";

        // 获取列表的权限名，为空表示不检查权限  
        protected override string GetListPolicyName { get; set; } = "SolsaVo.DgzPilePipe";

        // 创建的权限，为空表示禁止创建  
        protected override string CreatePolicyName { get; set; } = "SolsaVo.DgzPilePipe.Create";

        // 修改的权限，为空表示禁止修改  
        protected override string UpdatePolicyName { get; set; } = "SolsaVo.DgzPilePipe.Update";

        // 删除的权限，为空表示禁止删除  
        protected override string DeletePolicyName { get; set; } = "SolsaVo.DgzPilePipe.Delete";

        public DgzPilePipeAppService(
            IDgzPilePipeRepository repository,
            IProjectInfoAppService projectService,
            IUnitProjectAppService unitProjectService,
            IPartProjectAppService partProjectService) : base(repository)
        {
            _repository = repository;
            _projectService = projectService;
            _unitProjectService = unitProjectService;
            _partProjectService = partProjectService;
        }

        /// <summary>
        /// Deletes every row whose PilePipeID matches, through a predicate rather than by loading
        /// the entity first.
        /// </summary>
        protected override Task DeleteByIdAsync(DgzPilePipeKey id)
        {
            // 根据 单一主键 列表进行删除  
            return _repository.DeleteAsync(e => e.PilePipeID == id.PilePipeID);
        }

        /// <summary>
        /// WithDetailsAsync builds the query with the entity's details included;
        /// FirstOrDefaultAsync yields null when no row has the key.
        /// </summary>
        protected override async Task<DgzPilePipe> GetEntityByIdAsync(DgzPilePipeKey id)
        {
            // 根据单一主键查询  
            var query = (await _repository.WithDetailsAsync().ConfigureAwait(false))
                .Where(e => e.PilePipeID == id.PilePipeID);

            return await AsyncExecuter.FirstOrDefaultAsync(query).ConfigureAwait(false);
        }

        // 默认的排序  
        protected override IQueryable<DgzPilePipe> ApplyDefaultSorting(IQueryable<DgzPilePipe> query)
        {
            // Gives listings a stable order by key when the caller supplies no sorting.
            return query.OrderBy(e => e.PilePipeID);
        }

        protected override async Task<IQueryable<DgzPilePipe>> CreateFilteredQueryAsync(DgzPilePipeRequestDto input)
        {
            // Base filters run first; each WhereIf below adds its condition only when that input
            // is set. For example, with only OrderNo "A1" given, the result is every row whose
            // OrderNo contains "A1".
            var queryable = await base.CreateFilteredQueryAsync(input).ConfigureAwait(false);
            queryable = queryable
                .WhereIf(input.ProjectInfoID.HasValue, x => x.ProjectInfoID == input.ProjectInfoID)
                .WhereIf(input.ProjectID.HasValue, x => x.ProjectID == input.ProjectID)
                .WhereIf(input.SubProjectID.HasValue, x => x.SubProjectID == input.SubProjectID)
                .WhereIf(!string.IsNullOrEmpty(input.OrderNo), x => x.OrderNo.Contains(input.OrderNo!));
            return queryable;
        }

        public override async Task<DgzPilePipeDto> CreateAsync(CreateDgzPilePipeDto input)
        {
            // Every lookup uses DGZConsts.TenentId, so the hierarchy is shared across callers of
            // this service.
            var projectInfo = await _projectService.GetOrCreateAsync(DGZConsts.TenentId, new CreateUpdateProjectInfoDto
            {
                Name = input.ProjectInfoName,
                StartTime = DateTime.Today,
                SysNo = "DGZ"
            }).ConfigureAwait(false);

            var unitProject = await _unitProjectService.GetOrCreateAsync(DGZConsts.TenentId, new CreateUnitProjectDto
            {
                ProjectId = projectInfo.Id,
                Name = input.ProjectName,
                SysNo = "DGZ"
            }).ConfigureAwait(false);

            // ProjectId is read from the unit project result rather than from projectInfo, keeping
            // the part project under its resolved parent.
            var partProject = await _partProjectService.GetOrCreateAsync(DGZConsts.TenentId, new CreatePartProjectDto
            {
                ProjectId = unitProject.ProjectId,
                UnitProjectId = unitProject.Id,
                Name = input.SubProjectName,
                SysNo = "DGZ"
            }).ConfigureAwait(false);

            // These values overwrite any IDs the caller sent, so the stored record always points
            // at the resolved hierarchy.
            input.ProjectInfoID = partProject.ProjectId;
            input.ProjectID = partProject.UnitProjectId;
            input.SubProjectID = partProject.Id;

            // Looks up an existing record by PilePipeID to decide between insert and update.
            var entity = await _repository
                .FindAsync(x => x.PilePipeID == input.PilePipeID)
                .ConfigureAwait(false);

            if (entity == null)
                return await base.CreateAsync(input).ConfigureAwait(false);

            // An existing key turns the create into an update through the base update path.
            return await base.UpdateAsync(new DgzPilePipeKey
            {
                PilePipeID = input.PilePipeID
            }, input).ConfigureAwait(false);
        }
    }
}
