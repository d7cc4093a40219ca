// Stand-in for Duende.AccessTokenManagement.OpenIdConnect, which NuGet does not serve here:
// revoking drops the refresh token from the store; no identity provider is called.
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Duende.AccessTokenManagement.OpenIdConnect
{
    public static class HttpContextExtensions
    {
        public static async Task RevokeRefreshTokenAsync(this HttpContext context)
        {
            var store = context.RequestServices.GetRequiredService<IUserTokenStore>();
            var token = await store.GetTokenAsync(context.User);
            if (token.IsError)
                return;

            token.RefreshToken = null;
            await store.StoreTokenAsync(context.User, token);
        }
    }
}
