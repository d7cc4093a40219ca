/*
 * Declares no members; ApiScopeResponseMessage returns a collection of these as Scopes.
 */
namespace Landarel.Dto.IDP
{
    public class ApiScopeDto
    {
    }
}
