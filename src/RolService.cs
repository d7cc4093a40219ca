using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;

namespace Landarel.ServiceProxy
{
    /// <summary>
    /// Proxy for the "Rol" controller. It adds no calls of its own and exposes only what the base class
    /// provides.
    /// </summary>
    public class RolService : LandarelApiService
    {
        public RolService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<RolService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }
    }
}
