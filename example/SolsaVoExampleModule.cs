/*
 * Hosts the example and the tests: its dependencies bring in the record services, their EF Core
 * storage and the project services, and it backs SolsaVoDbContext with SQLite.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using Zalvotia.Ics.ProjectManagement.Projects;
using Zalvotia.Ics.SolsaVo.EntityFrameworkCore;

namespace Zalvotia.Ics.SolsaVo.Example;

[DependsOn(
    typeof(SolsaVoApplicationModule),
    typeof(SolsaVoEntityFrameworkCoreModule),
    typeof(ProjectManagementApplicationModule)
    )]
public class SolsaVoExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // A Default connection string from configuration wins, which is how the tests point each
        // run at its own temp file; otherwise the file is SolsaVo.db beside the binaries.
        var connectionString = context.Services.GetConfiguration().GetConnectionString("Default")
            ?? $"Data Source={Path.Combine(AppContext.BaseDirectory, "SolsaVo.db")}";
        context.Services.AddDbContext<SolsaVoDbContext>(options => options.UseSqlite(connectionString));
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        // EnsureCreated makes the tables only for a new database and applies no migrations, so an
        // existing file with an older schema is left as it is.
        context.ServiceProvider.GetRequiredService<SolsaVoDbContext>().Database.EnsureCreated();
    }
}
