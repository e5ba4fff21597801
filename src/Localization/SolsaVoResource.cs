/*
 * Declares an empty class with no members, which carries meaning only as a type.
 */
namespace Zalvotia.Ics.SolsaVo.Localization;

public class SolsaVoResource
{
}
