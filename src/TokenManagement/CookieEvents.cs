/*
 * Ties the sign-in cookie to Duende's stored user tokens. Each cookie validation checks that the
 * principal still has a retrievable token, and sign-out first revokes the refresh token before the
 * base sign-out runs.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;

namespace Landarel.ServiceProxy.TokenManagement
{
    public class CookieEvents(IUserTokenStore store)
        : CookieAuthenticationEvents
    {
        private readonly IUserTokenStore _store = store;

        public override async Task ValidatePrincipal(CookieValidatePrincipalContext context)
        {
            var result = await _store.GetTokenAsync(context.Principal!);
            // A token store error rejects the principal, so the request proceeds as
            // unauthenticated even though the cookie itself was accepted.
            if (result!.IsError)
                context.RejectPrincipal();
            
            await base.ValidatePrincipal(context);
        }

        public override async Task SigningOut(CookieSigningOutContext context)
        {
            await context.HttpContext.RevokeRefreshTokenAsync();

            await base.SigningOut(context);
        }
    }
}
