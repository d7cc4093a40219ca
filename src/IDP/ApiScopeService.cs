/*
 * Fetches every API scope from the identity provider through the inherited Get helper, with
 * "ApiScope" as resource and "GetAll" as action, and turns a response without a Scopes collection
 * into a generic Exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.IDP;
using Landarel.Dto.IDP.Messages;

namespace Landarel.ServiceProxy.IDP
{
    public class ApiScopeService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, Duende.AccessTokenManagement.OpenIdConnect.IUserTokenManagementService tokenManagementService, ILogger<ApiScopeService> logger)
        : IdpApiService(client, authenticationStateProvider, tokenManagementService, logger)
    {
        public ICollection<ApiScopeDto> GetAll()
        {
            // An empty Scopes list is returned as is; only a null list counts as failure.
            var response = Get<ApiScopeResponseMessage>("ApiScope", "GetAll");
            if (response.Scopes is null)
                throw new Exception("Onverwachte fout opgetreden.");
            return response.Scopes;
        }
    }
}
