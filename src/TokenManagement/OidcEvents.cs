/*
 * After OpenID Connect token validation, copies the access token, token type, refresh token, scope
 * and a computed expiry from the token endpoint response into Duende's user token store for the
 * principal, where CookieEvents looks it up on each cookie validation.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;

namespace Landarel.ServiceProxy.TokenManagement
{
    public class OidcEvents(IUserTokenStore store) 
        : OpenIdConnectEvents
    {
        private readonly IUserTokenStore _store = store;

        public override async Task TokenValidated(TokenValidatedContext context)
        {
            // ExpiresIn holds seconds as a string. "3600" gives an expiry one hour after now in
            // UTC, and a missing or non-numeric value makes double.Parse throw.
            var expiration = DateTimeOffset.UtcNow.AddSeconds(double.Parse(context.TokenEndpointResponse!.ExpiresIn));
            var token = new UserToken()
            {
                AccessToken = context.TokenEndpointResponse.AccessToken,
                AccessTokenType = context.TokenEndpointResponse.TokenType,
                Expiration = expiration,
                RefreshToken = context.TokenEndpointResponse.RefreshToken,
                Scope = context.TokenEndpointResponse.Scope
            };

            await _store.StoreTokenAsync(context.Principal!, token);

            await base.TokenValidated(context);
        }
    }
}
