// Stand-in for Duende.AccessTokenManagement.OpenIdConnect, which NuGet does not serve here:
// written from its callers in src/, with only the members they use.
using System.Security.Claims;

namespace Duende.AccessTokenManagement.OpenIdConnect
{
    public interface IUserTokenManagementService
    {
        Task<UserToken> GetAccessTokenAsync(ClaimsPrincipal user);
    }
}
