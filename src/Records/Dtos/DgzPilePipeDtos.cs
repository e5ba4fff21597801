/*
 * Declares the pile-pipe service's DTOs. The update DTO holds every field but PilePipeID, the
 * create DTO adds it, and the output DTO adds nothing. A wrapper class carries the key, and a
 * paged request carries optional filters.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SolsaVo.Records.Dtos;

public class DgzPilePipeKey
{
    public long PilePipeID { get; set; }
}

public class DgzPilePipeRequestDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// A null filter adds no condition; the tests expect ProjectInfoID and ProjectID alone to match
    /// every pipe saved with the same first two names.
    /// </summary>
    public Guid? ProjectInfoID { get; set; }
    public Guid? ProjectID { get; set; }
    public Guid? SubProjectID { get; set; }
    public string OrderNo { get; set; }
}

public class UpdateDgzPilePipeDto
{
    public string OrderNo { get; set; }
    public string ProjectInfoName { get; set; }
    public string ProjectName { get; set; }
    public string SubProjectName { get; set; }
    public Guid ProjectInfoID { get; set; }
    public Guid ProjectID { get; set; }
    public Guid SubProjectID { get; set; }
}

public class CreateDgzPilePipeDto : UpdateDgzPilePipeDto
{
    public long PilePipeID { get; set; }
}

public class DgzPilePipeDto : CreateDgzPilePipeDto
{
}
