/*
 * Builds the application from SolsaVoExampleModule, with the command-line arguments as
 * configuration so a --ConnectionStrings:Default=... argument picks the database. It then saves
 * one order by its names and prints every order on the first list page with its three project ids.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zalvotia.Ics.SolsaVo.Example;
using Zalvotia.Ics.SolsaVo.Records;
using Zalvotia.Ics.SolsaVo.Records.Dtos;

using var application = await AbpApplicationFactory.CreateAsync<SolsaVoExampleModule>(options => options.Configuration.CommandLineArgs = args);
// Initialization runs each module's OnApplicationInitialization, which creates the SQLite tables,
// so it has to come before the service is resolved and called.
await application.InitializeAsync();

var orders = application.ServiceProvider.GetRequiredService<IDgzOrderInfoAppService>();
await orders.CreateAsync(new CreateDgzOrderInfoDto
{
    OrderID = 1,
    OrderNo = "DGZ-0001",
    ProjectName = "Harbour Road",
    UnitProjectName = "Pier 2",
    PartProjectName = "Pile cap A"
});

// An empty request keeps the default page size, 10 in the shown request class, so at most ten
// orders are printed.
foreach (var order in (await orders.GetListAsync(new DgzOrderInfoRequestDto())).Items)
{
    Console.WriteLine($"Order {order.OrderID} {order.OrderNo}: project {order.ProjectId}, unit project {order.UnitProjectId}, part project {order.PartProjectId}");
}

await application.ShutdownAsync();
