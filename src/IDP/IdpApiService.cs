/*
 * Abstract common base for the identity-provider proxies that adds no members of its own. It only
 * forwards the HTTP client, authentication state provider, Duende user token service and logger to
 * RemoteApiService.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Duende.AccessTokenManagement;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.IDP;
using Landarel.Dto.IDP.Messages;

namespace Landarel.ServiceProxy.IDP
{
    public abstract class IdpApiService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, Duende.AccessTokenManagement.OpenIdConnect.IUserTokenManagementService tokenManagementService, ILogger<IdpApiService> logger)
        : RemoteApiService(client, authenticationStateProvider, tokenManagementService, logger)
    { }
}
