/*
 * Gives each record's repository interface an EF Core implementation over SolsaVoDbContext. All
 * behaviour comes from the base repository; these classes add only the constructor that hands it
 * the context.
 */
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.SolsaVo.Records;

namespace Zalvotia.Ics.SolsaVo.EntityFrameworkCore;

public class DgzPilePipeRepository : EfCoreRepository<SolsaVoDbContext, DgzPilePipe>, IDgzPilePipeRepository
{
    public DgzPilePipeRepository(SolsaVoDbContext dbContext)
        : base(dbContext)
    {
    }
}

public class DgzOrderInfoRepository : EfCoreRepository<SolsaVoDbContext, DgzOrderInfo>, IDgzOrderInfoRepository
{
    public DgzOrderInfoRepository(SolsaVoDbContext dbContext)
        : base(dbContext)
    {
    }
}

public class DgzOrderDetailRepository : EfCoreRepository<SolsaVoDbContext, DgzOrderDetail>, IDgzOrderDetailRepository
{
    public DgzOrderDetailRepository(SolsaVoDbContext dbContext)
        : base(dbContext)
    {
    }
}
