/*
 * Maps the three record types to tables, each keyed by its own ID property, whose value the caller
 * supplies.
 */
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.SolsaVo.Records;

namespace Zalvotia.Ics.SolsaVo.EntityFrameworkCore;

public class SolsaVoDbContext : DbContext
{
    public SolsaVoDbContext(DbContextOptions<SolsaVoDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        // HasKey is needed because names like PilePipeID match neither Id nor the type name plus
        // Id, so EF Core would find no key and refuse to build the model. ValueGeneratedNever
        // stores the caller's number, even 0, and makes DbContext.Update mark the row modified
        // rather than treat a default key as new.
        modelBuilder.Entity<DgzPilePipe>().HasKey(x => x.PilePipeID);
        modelBuilder.Entity<DgzPilePipe>().Property(x => x.PilePipeID).ValueGeneratedNever();
        modelBuilder.Entity<DgzOrderInfo>().HasKey(x => x.OrderID);
        modelBuilder.Entity<DgzOrderInfo>().Property(x => x.OrderID).ValueGeneratedNever();
        modelBuilder.Entity<DgzOrderDetail>().HasKey(x => x.DetailID);
        modelBuilder.Entity<DgzOrderDetail>().Property(x => x.DetailID).ValueGeneratedNever();
    }
}
