/*
 * Declares a module type with no dependencies and no configuration of its own.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.SolsaVo;

public class SolsaVoApplicationContractsModule : AbpModule
{
}
