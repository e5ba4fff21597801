/*
 * Declares only the EF Core layer's dependency on the domain module and overrides no configuration
 * step.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.SolsaVo.EntityFrameworkCore;

[DependsOn(typeof(SolsaVoDomainModule))]
public class SolsaVoEntityFrameworkCoreModule : AbpModule
{
}
