// Stand-in for ABP's IRepository (Volo.Abp.Ddd.Domain, not served).
using System.Linq.Expressions;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity>
    where TEntity : class
{
    Task<IQueryable<TEntity>> WithDetailsAsync();

    Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate);

    Task<TEntity> InsertAsync(TEntity entity);

    Task<TEntity> UpdateAsync(TEntity entity);

    Task DeleteAsync(Expression<Func<TEntity, bool>> predicate);
}
