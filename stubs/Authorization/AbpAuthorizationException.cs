// Stand-in for ABP's AbpAuthorizationException (Volo.Abp.Authorization, not served).
namespace Volo.Abp.Authorization;

public class AbpAuthorizationException : AbpException
{
    public AbpAuthorizationException(string message)
        : base(message)
    {
    }
}
