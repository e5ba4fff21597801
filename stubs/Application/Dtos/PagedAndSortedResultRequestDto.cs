// Stand-in for ABP's paged DTOs (Volo.Abp.Ddd.Application.Contracts, not served).
namespace Volo.Abp.Application.Dtos;

public class PagedAndSortedResultRequestDto
{
    public int SkipCount { get; set; }

    /// <summary>
    /// The stub checks no bounds, unlike ABP, whose paged request DTOs fail validation for a
    /// MaxResultCount below 1 or above 1000.
    /// </summary>
    public int MaxResultCount { get; set; } = 10;

    public string Sorting { get; set; }
}

public class PagedResultDto<T>
{
    public PagedResultDto(long totalCount, IReadOnlyList<T> items)
    {
        TotalCount = totalCount;
        Items = items;
    }

    public long TotalCount { get; }

    public IReadOnlyList<T> Items { get; }
}
