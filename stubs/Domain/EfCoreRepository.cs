// Stand-in for ABP's EfCoreRepository (Volo.Abp.EntityFrameworkCore, not served): saves each change at once.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore;

public abstract class EfCoreRepository<TDbContext, TEntity> : IRepository<TEntity>, ITransientDependency
    where TDbContext : DbContext
    where TEntity : class
{
    protected EfCoreRepository(TDbContext dbContext)
    {
        DbContext = dbContext;
    }

    protected TDbContext DbContext { get; }

    public Task<IQueryable<TEntity>> WithDetailsAsync()
    {
        return Task.FromResult<IQueryable<TEntity>>(DbContext.Set<TEntity>());
    }

    public Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate)
    {
        // The first match wins; ABP's FindAsync throws when several rows match.
        return DbContext.Set<TEntity>().FirstOrDefaultAsync(predicate);
    }

    public async Task<TEntity> InsertAsync(TEntity entity)
    {
        DbContext.Add(entity);
        await DbContext.SaveChangesAsync();
        return entity;
    }

    public async Task<TEntity> UpdateAsync(TEntity entity)
    {
        DbContext.Update(entity);
        await DbContext.SaveChangesAsync();
        return entity;
    }

    public async Task DeleteAsync(Expression<Func<TEntity, bool>> predicate)
    {
        DbContext.RemoveRange(await DbContext.Set<TEntity>().Where(predicate).ToListAsync());
        await DbContext.SaveChangesAsync();
    }
}
