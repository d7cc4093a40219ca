using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;

namespace Landarel.ServiceProxy
{
    /// <summary>
    /// Proxy for the "Review" controller. It adds no calls of its own and exposes only what the base
    /// class provides.
    /// </summary>
    public class ReviewService : LandarelApiService
    {
        public ReviewService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<ReviewService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }
    }
}
