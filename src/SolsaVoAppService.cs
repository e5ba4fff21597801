using Zalvotia.Ics.SolsaVo.Localization;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.SolsaVo;

/// <summary>
/// Base for this module's services: localized texts come from SolsaVoResource, mapping from this
/// module's profiles.
/// </summary>
public abstract class SolsaVoAppService : ApplicationService
{
    protected SolsaVoAppService()
    {
        LocalizationResource = typeof(SolsaVoResource);
        // Without this context, ObjectMapper would not use this module's profiles.
        ObjectMapperContext = typeof(SolsaVoApplicationModule);
    }
}
