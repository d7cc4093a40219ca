// The host's part, as a front end's start-up does it: the settings, AddProxyServices, the token
// management and a signed-in user whose token is in the store. Needs the stand-in of stubs/Api.
using System.Security.Claims;
using Duende.AccessTokenManagement.OpenIdConnect;
using Landarel.Dto;
using Landarel.ServiceProxy;
using Landarel.ServiceProxy.Extensions;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

var configuration = new ConfigurationManager();
// AddJsonFile without the optional flag throws here if appsettings.json is not in the output
// folder.
configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"));

// The authentication type "oidc" makes the identity authenticated; an identity built without one
// reports IsAuthenticated false.
var user = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim("sub", "u1"), new Claim(ClaimTypes.Name, "jan@example.nl") }, "oidc"));
var authenticationStateProvider = new ServerAuthenticationStateProvider();
// RemoteApiService.SetAccessToken reads the user from this provider on every call, so the state
// must be set before any proxy is used.
authenticationStateProvider.SetAuthenticationState(Task.FromResult(new AuthenticationState(user)));

var services = new ServiceCollection();
services.AddLogging();
services.AddProxyServices(configuration);
services.AddOpenIdConnectAccessTokenManagement();
// Registered as the very instance set above, so the proxies receive this same provider.
services.AddSingleton<AuthenticationStateProvider>(authenticationStateProvider);
using var provider = services.BuildServiceProvider();

// The token is stored for the same principal the provider hands out, with an expiry an hour ahead
// so it is still current during the run.
await provider.GetRequiredService<IUserTokenStore>().StoreTokenAsync(user, new UserToken
{
    AccessToken = "voorbeeld-token",
    AccessTokenType = "Bearer",
    Expiration = DateTimeOffset.UtcNow.AddHours(1)
});

var security = provider.GetRequiredService<SecurityService>();
var medewerker = security.GetMedewerker();
Console.WriteLine($"Medewerker met rollen: {string.Join(", ", medewerker.RolIds)}");

var bronService = provider.GetRequiredService<BronService>();
var bron = bronService.Add(new BronDto());
Console.WriteLine($"Bron toegevoegd: {bron.Id}");
Console.WriteLine($"Bronnen: {string.Join(", ", bronService.GetAll().Select(b => b.Id))}");

// UseCaseId has no named members, so use cases are given by casting their numbers.
Console.WriteLine($"Use case 1 toegestaan: {security.IsUseCaseToegestaan((UseCaseId)1)}");
Console.WriteLine($"Use case 2 toegestaan: {security.IsUseCaseToegestaan((UseCaseId)2)}");
