using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;

namespace Landarel.ServiceProxy
{
    /// <summary>
    /// Proxy for the "Organisatie" controller. It adds no calls of its own and exposes only what the
    /// base class provides.
    /// </summary>
    public class OrganisatieService : LandarelApiService
    {
        public OrganisatieService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<OrganisatieService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }
    }
}
