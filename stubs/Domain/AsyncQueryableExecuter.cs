// Stand-in for ABP's IAsyncQueryableExecuter (Volo.Abp.Ddd.Domain, not served), on EF Core.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Linq;

public interface IAsyncQueryableExecuter
{
    Task<T> FirstOrDefaultAsync<T>(IQueryable<T> queryable);

    Task<int> CountAsync<T>(IQueryable<T> queryable);

    Task<List<T>> ToListAsync<T>(IQueryable<T> queryable);
}

public class EfCoreAsyncQueryableExecuter : IAsyncQueryableExecuter, ISingletonDependency
{
    public Task<T> FirstOrDefaultAsync<T>(IQueryable<T> queryable) => queryable.FirstOrDefaultAsync();

    public Task<int> CountAsync<T>(IQueryable<T> queryable) => queryable.CountAsync();

    /// <summary>
    /// Non-EF queryables throw here; ABP's executer runs them synchronously.
    /// </summary>
    public Task<List<T>> ToListAsync<T>(IQueryable<T> queryable) => queryable.ToListAsync();
}
