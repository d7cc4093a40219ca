/*
 * Checks OidcEvents and CookieEvents against the token store that
 * AddOpenIdConnectAccessTokenManagement registers, with no server involved. Each test builds the
 * event context by hand, runs one event, then reads the store or the context. The token-validated
 * event must copy the token endpoint's reply into the store. Cookie validation must reject a user
 * with no stored token. Signing out must leave the stored token without its refresh token.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Landarel.ServiceProxy.TokenManagement;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;

namespace Landarel.ServiceProxy.Tests
{
    /// <summary>
    /// The cookie and OpenID Connect events, with their contexts built as the framework's handlers
    /// build them and the token store that the host registers.
    /// </summary>
    public class TokenManagementTests
    {
        private static readonly AuthenticationScheme CookieScheme = new("Cookies", null, typeof(CookieAuthenticationHandler));
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test starts with its own empty
        /// store.
        /// </summary>
        private readonly IServiceProvider _services = new ServiceCollection().AddOpenIdConnectAccessTokenManagement().BuildServiceProvider();
        /// <summary>
        /// The store is a singleton, so every read within one test gives the same instance.
        /// </summary>
        private IUserTokenStore Store => _services.GetRequiredService<IUserTokenStore>();

        [Fact]
        public async Task OidcEvents_TokenValidated_StoresTheTokenEndpointsTokens()
        {
            var user = StandInFixture.User("u1");
            var context = new TokenValidatedContext(new DefaultHttpContext(), new AuthenticationScheme("oidc", null, typeof(OpenIdConnectHandler)), new OpenIdConnectOptions(), user, new AuthenticationProperties())
            {
                TokenEndpointResponse = new OpenIdConnectMessage { AccessToken = "toegang", TokenType = "Bearer", RefreshToken = "vernieuw", Scope = "landarel.api", ExpiresIn = "3600" }
            };

            await new OidcEvents(Store).TokenValidated(context);

            var token = await Store.GetTokenAsync(user);
            Assert.Equal(("toegang", "Bearer", "vernieuw", "landarel.api"), (token.AccessToken, token.AccessTokenType, token.RefreshToken, token.Scope));
            // Expiration is expected to be event time plus 3600 seconds. The lower bound of now
            // plus 3590 allows up to ten seconds between the event and this check.
            Assert.InRange(token.Expiration, DateTimeOffset.UtcNow.AddSeconds(3590), DateTimeOffset.UtcNow.AddSeconds(3600));
        }

        [Fact]
        public async Task CookieEvents_ValidatePrincipal_RejectsAPrincipalWithoutToken()
        {
            var metToken = StandInFixture.User("u1");
            await Store.StoreTokenAsync(metToken, new UserToken { AccessToken = "toegang" });
            var events = new CookieEvents(Store);

            var zonder = Validate(StandInFixture.User("u2"));
            var met = Validate(metToken);
            await events.ValidatePrincipal(zonder);
            await events.ValidatePrincipal(met);

            // A rejected principal is cleared to null, while the accepted one is kept as the same
            // instance.
            Assert.Null(zonder.Principal);
            Assert.Same(metToken, met.Principal);
        }

        [Fact]
        public async Task CookieEvents_SigningOut_RevokesTheRefreshToken()
        {
            var user = StandInFixture.User("u1");
            await Store.StoreTokenAsync(user, new UserToken { AccessToken = "toegang", RefreshToken = "vernieuw" });
            // The context carries both the container and the user whose token the sign-out acts
            // on.
            var httpContext = new DefaultHttpContext { RequestServices = _services, User = user };

            await new CookieEvents(Store).SigningOut(new CookieSigningOutContext(httpContext, CookieScheme, new CookieAuthenticationOptions(), null, new CookieOptions()));

            // Only the refresh token is checked; the access token may remain.
            Assert.Null((await Store.GetTokenAsync(user)).RefreshToken);
        }

        private static CookieValidatePrincipalContext Validate(System.Security.Claims.ClaimsPrincipal user)
            => new(new DefaultHttpContext(), CookieScheme, new CookieAuthenticationOptions(), new AuthenticationTicket(user, "Cookies"));
    }
}
