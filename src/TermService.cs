using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;

namespace Landarel.ServiceProxy
{
    /// <summary>
    /// Proxy for the "Term" controller. It adds no calls of its own and exposes only what the base
    /// class provides.
    /// </summary>
    public class TermService : LandarelApiService
    {
        public TermService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<TermService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }
    }
}
