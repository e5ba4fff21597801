// Stand-in for ABP's Entity (Volo.Abp.Ddd.Domain, not served).
namespace Volo.Abp.Domain.Entities;

public abstract class Entity
{
    public abstract object[] GetKeys();
}
