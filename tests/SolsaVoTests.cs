/*
 * Runs the record services end to end on a real SQLite file per test instance. The first service
 * lookup builds and initializes the example application against a fresh temp database, and Dispose
 * shuts it down and deletes the file. The tests check several behaviours: saving an existing ID
 * updates that row; filters apply only when given; lists come back in ascending ID order by
 * default; paging counts before it skips; and a refused permission changes no row.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Authorization;
using Volo.Abp.Authorization.Permissions;
using Xunit;
using Zalvotia.Ics.SolsaVo.Example;
using Zalvotia.Ics.SolsaVo.Records;
using Zalvotia.Ics.SolsaVo.Records.Dtos;

namespace Zalvotia.Ics.SolsaVo.Tests;

public class SolsaVoTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the Guid in the name gives every test its own
    /// database file.
    /// </summary>
    private readonly string _database = Path.Combine(Path.GetTempPath(), $"SolsaVo-{Guid.NewGuid()}.db");
    private IAbpApplicationWithInternalServiceProvider _application;

    private IDgzOrderInfoAppService Orders => Get<IDgzOrderInfoAppService>();
    private IDgzOrderDetailAppService Details => Get<IDgzOrderDetailAppService>();
    private IDgzPilePipeAppService PilePipes => Get<IDgzPilePipeAppService>();

    /// <summary>
    /// refusedPermission counts only on the call that builds the application; every later call
    /// ignores it and reuses the same application and database.
    /// </summary>
    private T Get<T>(string refusedPermission = null)
    {
        if (_application == null)
        {
            _application = AbpApplicationFactory.Create<SolsaVoExampleModule>(options =>
            {
                // Passed as a command-line argument so the example module's
                // GetConnectionString("Default") finds it and uses this file instead of
                // SolsaVo.db.
                options.Configuration.CommandLineArgs = new[] { $"--ConnectionStrings:Default=Data Source={_database}" };
                // Registered before the modules configure services, so it takes the place of the
                // default checker; with no refused name it compares each name with null and grants
                // all of them.
                options.Services.AddSingleton<IPermissionChecker>(new RefusingPermissionChecker(refusedPermission));
            });
            _application.Initialize();
        }

        return _application.ServiceProvider.GetRequiredService<T>();
    }

    public void Dispose()
    {
        _application?.Shutdown();
        // File.Delete raises nothing for an absent file, so a test that never built the
        // application still disposes cleanly.
        File.Delete(_database);
    }

    private Task<DgzOrderInfoDto> SaveOrder(long id, string orderNo, string part = "Part") => Orders.CreateAsync(
        new CreateDgzOrderInfoDto { OrderID = id, OrderNo = orderNo, ProjectName = "Project", UnitProjectName = "Unit", PartProjectName = part });

    /// <summary>
    /// These names hold the same values SaveOrder puts in ProjectName, UnitProjectName and
    /// PartProjectName, which lets the pile-pipe tests compare ids with an order's.
    /// </summary>
    private Task<DgzPilePipeDto> SavePilePipe(long id, string orderNo, string part = "Part") => PilePipes.CreateAsync(
        new CreateDgzPilePipeDto { PilePipeID = id, OrderNo = orderNo, ProjectInfoName = "Project", ProjectName = "Unit", SubProjectName = part });

    private Task<DgzOrderDetailDto> SaveDetail(long id, long orderId) => Details.CreateAsync(new CreateDgzOrderDetailDto { DetailID = id, OrderID = orderId });

    private Task<DgzOrderInfoDto> GetOrder(long id) => Orders.GetAsync(new() { OrderID = id });
    private Task<DgzOrderDetailDto> GetDetail(long id) => Details.GetAsync(new() { DetailID = id });
    private Task<DgzPilePipeDto> GetPilePipe(long id) => PilePipes.GetAsync(new() { PilePipeID = id });

    [Fact]
    public void Start_resolves_the_three_services()
    {
        Assert.NotNull(Orders);
        Assert.NotNull(Details);
        Assert.NotNull(PilePipes);
    }

    [Fact]
    public async Task Save_order_with_project_ids_and_again_updates_that_row()
    {
        await SaveOrder(1, "A-1");
        await SaveOrder(1, "A-2");
        var order = Assert.Single((await Orders.GetListAsync(new())).Items);
        Assert.Equal("A-2", order.OrderNo);
        Assert.DoesNotContain(Guid.Empty, new[] { order.ProjectId, order.UnitProjectId, order.PartProjectId });
    }

    [Fact]
    public async Task Read_orders_filtered_only_when_given_then_sorted_and_paged()
    {
        await SaveOrder(1, "A-1");
        var other = await SaveOrder(2, "B-2", "Other");
        await SaveOrder(3, "A-3");
        async Task<long[]> List(DgzOrderInfoRequestDto input) => (await Orders.GetListAsync(input)).Items.Select(x => x.OrderID).ToArray();
        Assert.Equal(new long[] { 1, 2, 3 }, await List(new()));
        Assert.Equal(new long[] { 1, 3 }, await List(new() { OrderNo = "A-" }));
        Assert.Equal(new long[] { 2 }, await List(new() { ProjectId = other.ProjectId, UnitProjectId = other.UnitProjectId, PartProjectId = other.PartProjectId }));
        // The Sorting string goes through the dynamic OrderBy: OrderNo descending gives B-2, A-3,
        // A-1, that is IDs 2, 3, 1.
        Assert.Equal(new long[] { 2, 3, 1 }, await List(new() { Sorting = "OrderNo desc" }));
        // Skipping 2 of the 3 sorted rows and taking 1 leaves order 3, while TotalCount still
        // counts all 3 because the count comes before paging.
        var page = await Orders.GetListAsync(new() { SkipCount = 2, MaxResultCount = 1 });
        Assert.Equal(3, page.TotalCount);
        Assert.Equal(3, Assert.Single(page.Items).OrderID);
        Assert.Equal("B-2", (await GetOrder(2)).OrderNo);
        Assert.Null(await GetOrder(4));
    }

    [Fact]
    public async Task Update_order()
    {
        await SaveOrder(1, "A-1");
        await Orders.UpdateAsync(new() { OrderID = 1 }, new() { OrderNo = "A-9" });
        Assert.Equal("A-9", (await GetOrder(1)).OrderNo);
    }

    [Fact]
    public async Task Delete_order()
    {
        await SaveOrder(1, "A-1");
        await Orders.DeleteAsync(new() { OrderID = 1 });
        Assert.Null(await GetOrder(1));
    }

    [Fact]
    public async Task Save_detail_and_again_updates_that_row()
    {
        await SaveDetail(10, 1);
        await SaveDetail(10, 2);
        Assert.Equal(10, Assert.Single((await Details.GetListAsync(new() { OrderId = 2 })).Items).DetailID);
        Assert.Equal(2, (await GetDetail(10)).OrderID);
    }

    [Fact]
    public async Task Read_details_of_the_given_order_only()
    {
        // 12 is saved before 11, so expecting 11, 12 shows the list sorts by DetailID rather than
        // keeping insertion order.
        await SaveDetail(12, 1);
        await SaveDetail(11, 1);
        await SaveDetail(13, 2);
        Assert.Equal(new long[] { 11, 12 }, (await Details.GetListAsync(new() { OrderId = 1 })).Items.Select(x => x.DetailID));
        // With no OrderId the list is expected to be empty.
        Assert.Empty((await Details.GetListAsync(new())).Items);
    }

    [Fact]
    public async Task Update_detail()
    {
        await SaveDetail(10, 1);
        await Details.UpdateAsync(new() { DetailID = 10 }, new() { OrderID = 2 });
        Assert.Equal(2, (await GetDetail(10)).OrderID);
    }

    [Fact]
    public async Task Delete_detail()
    {
        await SaveDetail(10, 1);
        await Details.DeleteAsync(new() { DetailID = 10 });
        Assert.Null(await GetDetail(10));
    }

    [Fact]
    public async Task Save_pile_pipe_with_the_ids_orders_get_for_the_same_names_and_again_updates()
    {
        // Pipe 5 uses the same three names as order 1, so the singleton in-memory project service
        // hands back the same ids for both.
        var order = await SaveOrder(1, "A-1");
        await SavePilePipe(5, "P-5");
        await SavePilePipe(5, "P-6");
        var pilePipe = Assert.Single((await PilePipes.GetListAsync(new())).Items);
        Assert.Equal("P-6", pilePipe.OrderNo);
        Assert.Equal((order.ProjectId, order.UnitProjectId, order.PartProjectId), (pilePipe.ProjectInfoID, pilePipe.ProjectID, pilePipe.SubProjectID));
    }

    [Fact]
    public async Task Read_pile_pipes_filtered_sorted_and_paged()
    {
        await SavePilePipe(3, "P-3");
        var other = await SavePilePipe(2, "Q-2", "Other");
        await SavePilePipe(1, "P-1");
        Assert.Equal(new long[] { 1, 3 }, (await PilePipes.GetListAsync(new() { OrderNo = "P-" })).Items.Select(x => x.PilePipeID));
        // All three pipes share the first two names and hence the first two ids, so 3 rows match;
        // skipping 1 of IDs 1, 2, 3 and taking 1 leaves 2.
        var page = await PilePipes.GetListAsync(new() { ProjectInfoID = other.ProjectInfoID, ProjectID = other.ProjectID, SkipCount = 1, MaxResultCount = 1 });
        Assert.Equal(3, page.TotalCount);
        Assert.Equal(2, Assert.Single(page.Items).PilePipeID);
        Assert.Equal(2, Assert.Single((await PilePipes.GetListAsync(new() { SubProjectID = other.SubProjectID })).Items).PilePipeID);
    }

    [Fact]
    public async Task Update_pile_pipe()
    {
        await SavePilePipe(5, "P-5");
        await PilePipes.UpdateAsync(new() { PilePipeID = 5 }, new() { OrderNo = "P-6" });
        Assert.Equal("P-6", (await GetPilePipe(5)).OrderNo);
    }

    [Fact]
    public async Task Delete_pile_pipe()
    {
        await SavePilePipe(5, "P-5");
        await PilePipes.DeleteAsync(new() { PilePipeID = 5 });
        Assert.Null(await GetPilePipe(5));
    }

    [Fact]
    public async Task A_refused_permission_throws_and_changes_no_row()
    {
        // Building the application here fixes the refused name for the whole test; it must come
        // before SaveOrder, which would otherwise build it with nothing refused.
        Get<IDgzOrderInfoAppService>("SolsaVo.DgzOrderInfo.Update");
        await SaveOrder(1, "A-1");
        // The second save of ID 1 is expected to need the update permission and throw before
        // writing, since the row still reads A-1 afterwards.
        await Assert.ThrowsAsync<AbpAuthorizationException>(() => SaveOrder(1, "A-2"));
        Assert.Equal("A-1", (await GetOrder(1)).OrderNo);
    }

    /// <summary>
    /// Grants every name except the one given; a null refusedName refuses nothing, since
    /// CheckPolicyAsync never asks about a null name.
    /// </summary>
    private class RefusingPermissionChecker(string refusedName) : IPermissionChecker
    {
        public Task<bool> IsGrantedAsync(string name) => Task.FromResult(name != refusedName);
    }
}
