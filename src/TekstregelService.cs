using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;

namespace Landarel.ServiceProxy
{
    /// <summary>
    /// Proxy for the "Tekstregel" controller. It adds no calls of its own and exposes only what the
    /// base class provides.
    /// </summary>
    public class TekstregelService : LandarelApiService
    {
        public TekstregelService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<TekstregelService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }
    }
}
