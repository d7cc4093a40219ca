/*
 * Declares MerkService, a LandarelApiService subclass whose only member is a constructor that
 * passes the HTTP client, authentication state provider, token service and logger to the base
 * class.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;

namespace Landarel.ServiceProxy
{
    public class MerkService : LandarelApiService
    {
        public MerkService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<MerkService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }
    }
}
