/*
 * Loads after the domain, contracts, DDD application and AutoMapper modules, and makes AutoMapper
 * this module's object mapper using the profiles in this assembly.
 */
using Zalvotia.Ics.SolsaVo;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.SolsaVo;

[DependsOn(
    typeof(SolsaVoDomainModule),
    typeof(SolsaVoApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
    )]
public class SolsaVoApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<SolsaVoApplicationModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // With validate set to true, the profile maps are checked when the mapper is built, so
            // an unmappable member surfaces as an error then.
            options.AddMaps<SolsaVoApplicationModule>(validate: true);
        });
    }
}
