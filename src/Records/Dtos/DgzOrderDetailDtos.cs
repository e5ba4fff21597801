/*
 * Declares the detail service's DTOs: a key wrapper, a paged list request, and a chain where
 * create adds DetailID to update's OrderID and the output adds nothing.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SolsaVo.Records.Dtos;

public class DgzOrderDetailKey
{
    public long DetailID { get; set; }
}

public class DgzOrderDetailRequestDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// The tests expect a request with no OrderId to list no details at all, not every detail.
    /// </summary>
    public long? OrderId { get; set; }
}

public class UpdateDgzOrderDetailDto
{
    public long OrderID { get; set; }
}

public class CreateDgzOrderDetailDto : UpdateDgzOrderDetailDto
{
    public long DetailID { get; set; }
}

public class DgzOrderDetailDto : CreateDgzOrderDetailDto
{
}
