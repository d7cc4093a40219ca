using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Claims;
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Landarel.Dto.Messages;
using Landarel.Framework.Extensions;

namespace Landarel.ServiceProxy
{
   /// <summary>
   /// Shared base for proxies that call the back-end API. It adds nothing to RemoteApiService
   /// except fixing the logger category to LandarelApiService.
   /// </summary>
   public abstract class LandarelApiService : RemoteApiService
   {
       public LandarelApiService(HttpClient client,
                                 AuthenticationStateProvider authenticationStateProvider,
                                 IUserTokenManagementService tokenManagementService,
                                 ILogger<LandarelApiService> logger)
           : base(client, authenticationStateProvider, tokenManagementService, logger)
       {
       }
   }
}
