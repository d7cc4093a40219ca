// Stand-in for Duende.AccessTokenManagement.OpenIdConnect, which NuGet does not serve here:
// answers the user's stored token; it refreshes nothing, as no identity provider is called.
using System.Security.Claims;

namespace Duende.AccessTokenManagement.OpenIdConnect
{
    public class UserTokenManagementService(IUserTokenStore store) : IUserTokenManagementService
    {
        public Task<UserToken> GetAccessTokenAsync(ClaimsPrincipal user)
            => store.GetTokenAsync(user);
    }
}
