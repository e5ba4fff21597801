/*
 * Declares the order service's DTOs. The update DTO holds every field but the key; the create DTO
 * adds OrderID, and the output DTO inherits both unchanged. A wrapper class carries the key, and a
 * paged request carries optional filters.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SolsaVo.Records.Dtos;

public class DgzOrderInfoKey
{
    public long OrderID { get; set; }
}

public class DgzOrderInfoRequestDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// A null filter adds no condition; the tests expect OrderNo "A-" to match "A-1" and "A-3", and
    /// the three ids together to pick only the order saved under them.
    /// </summary>
    public Guid? ProjectId { get; set; }
    public Guid? UnitProjectId { get; set; }
    public Guid? PartProjectId { get; set; }
    public string OrderNo { get; set; }
}

public class UpdateDgzOrderInfoDto
{
    public string OrderNo { get; set; }
    public string ProjectName { get; set; }
    public string UnitProjectName { get; set; }
    public string PartProjectName { get; set; }
    public Guid ProjectId { get; set; }
    public Guid UnitProjectId { get; set; }
    public Guid PartProjectId { get; set; }
}

public class CreateDgzOrderInfoDto : UpdateDgzOrderInfoDto
{
    public long OrderID { get; set; }
}

public class DgzOrderInfoDto : CreateDgzOrderInfoDto
{
}
