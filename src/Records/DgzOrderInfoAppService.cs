/*
 * Provides create, read, update, delete and list operations for order records identified by
 * OrderID, built on a generic keyed CRUD base class with a permission policy name for each
 * operation. Single lookups and deletes match on OrderID alone. Listing narrows by project, unit
 * project and part project ids and by part of the order number, sorted by OrderID. Creation first
 * finds or creates the project hierarchy by name under a fixed tenant, stores the resulting ids in
 * the input, then either inserts the order or updates the one that already has that OrderID.
 */
using Zalvotia.Ics.ProjectManagement.Projects;
using Zalvotia.Ics.ProjectManagement.Projects.Dtos;
using Zalvotia.Ics.SolsaVo.Records.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.SolsaVo.Records
{
    public class DgzOrderInfoAppService : AbstractKeyCrudAppService<DgzOrderInfo, DgzOrderInfoDto, DgzOrderInfoKey, DgzOrderInfoRequestDto, CreateDgzOrderInfoDto, UpdateDgzOrderInfoDto>, IDgzOrderInfoAppService
    {
        private readonly IDgzOrderInfoRepository _repository;

        private readonly IProjectInfoAppService _projectService;
        private readonly IUnitProjectAppService _unitProjectService;
        private readonly IPartProjectAppService _partProjectService;

        /// <summary>
        /// Get and list share one policy name; create, update and delete each use their own
        /// suffixed name.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "SolsaVo.DgzOrderInfo";
        protected override string GetListPolicyName { get; set; } = "SolsaVo.DgzOrderInfo";
        protected override string CreatePolicyName { get; set; } = "SolsaVo.DgzOrderInfo.Create";
        protected override string UpdatePolicyName { get; set; } = "SolsaVo.DgzOrderInfo.Update";
        protected override string DeletePolicyName { get; set; } = "SolsaVo.DgzOrderInfo.Delete";

        public DgzOrderInfoAppService(IDgzOrderInfoRepository repository, IProjectInfoAppService projectService, IUnitProjectAppService unitProjectService, IPartProjectAppService partProjectService)
            : base(repository)
        {
            _repository = repository;
            _projectService = projectService;
            _unitProjectService = unitProjectService;
            _partProjectService = partProjectService;
        }


        protected override Task DeleteByIdAsync(DgzOrderInfoKey id)
        {
            // Only OrderID from the key is used, so every row with that OrderID is deleted.
            return _repository.DeleteAsync(e => e.OrderID == id.OrderID);
        }

        protected override async Task<DgzOrderInfo> GetEntityByIdAsync(DgzOrderInfoKey id)
        {
            // WithDetailsAsync starts from a query that includes the entity's related details, so
            // the loaded order carries them.
            var queryable = await _repository.WithDetailsAsync();
            var query = queryable.Where(e => e.OrderID == id.OrderID);
            // Yields null when no order has this OrderID.
            return await AsyncExecuter.FirstOrDefaultAsync(query);
        }

        protected override IQueryable<DgzOrderInfo> ApplyDefaultSorting(IQueryable<DgzOrderInfo> query)
        {
            return query.OrderBy(e => e.OrderID);
        }

        protected override async Task<IQueryable<DgzOrderInfo>> CreateFilteredQueryAsync(DgzOrderInfoRequestDto input)
        {
            var queryable = await base.CreateFilteredQueryAsync(input);
            // Each WhereIf adds its condition only when that input is set. For example, ProjectId
            // 5 with an empty OrderNo filters by project only, and OrderNo "12" matches any order
            // number containing "12".
            queryable = queryable
                .WhereIf(input.ProjectId.HasValue, x => x.ProjectId == input.ProjectId)
                .WhereIf(input.UnitProjectId.HasValue, x => x.UnitProjectId == input.UnitProjectId)
                .WhereIf(input.PartProjectId.HasValue, x => x.PartProjectId == input.PartProjectId)
                .WhereIf(!string.IsNullOrEmpty(input.OrderNo), x => x.OrderNo.Contains(input.OrderNo))
                ;
            return queryable;
        }

        public async override Task<DgzOrderInfoDto> CreateAsync(CreateDgzOrderInfoDto input)
        {
            // These steps must run in this order: the unit project needs project.Id, and the part
            // project needs the unit project's ProjectId and Id.
            var project = await _projectService.GetOrCreateAsync(DGZConsts.TenentId, new CreateUpdateProjectInfoDto() { Name = input.ProjectName, StartTime = DateTime.Today, SysNo = "DGZ" });
            var unitProject = await _unitProjectService.GetOrCreateAsync(DGZConsts.TenentId, new CreateUnitProjectDto() { ProjectId = project.Id, Name = input.UnitProjectName, SysNo = "DGZ" });
            var partProject = await _partProjectService.GetOrCreateAsync(DGZConsts.TenentId, new CreatePartProjectDto() { ProjectId = unitProject.ProjectId, UnitProjectId = unitProject.Id, Name = input.PartProjectName, SysNo = "DGZ" });

            // All three ids come from partProject, so the stored order points to the hierarchy
            // that was just resolved, whatever ids the caller sent.
            input.ProjectId = partProject.ProjectId;
            input.UnitProjectId = partProject.UnitProjectId;
            input.PartProjectId = partProject.Id;

            // A repeated OrderID turns this create into an update of the existing row instead of
            // inserting a second one.
            var order = await _repository.FindAsync(x => x.OrderID == input.OrderID);
            if (order == null)
                return await base.CreateAsync(input);
            else
                return await base.UpdateAsync(new DgzOrderInfoKey() { OrderID = input.OrderID }, input);
        }
    }
}
