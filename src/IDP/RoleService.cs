/*
 * Reads roles from the identity provider, either all roles or those of one user, through the
 * inherited Get helper with "Role" as the resource name. A null Roles collection in the
 * UserRoleResponseMessage becomes a generic Exception.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.IDP;
using Landarel.Dto.IDP.Messages;

namespace Landarel.ServiceProxy.IDP
{
    public class RoleService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, Duende.AccessTokenManagement.OpenIdConnect.IUserTokenManagementService tokenManagementService, ILogger<RoleService> logger)
        : IdpApiService(client, authenticationStateProvider, tokenManagementService, logger)
    {
        public ICollection<RoleDto> GetAll()
        {
            var response = Get<UserRoleResponseMessage>("Role", "GetAll");
            if (response.Roles is null) throw new Exception("Onverwachte fout opgetreden.");
            return response.Roles;
        }

        public ICollection<RoleDto> GetByUserId(string userId)
        {
            // The id is sent unchanged under the key "userId", and an empty list comes back as a
            // valid answer for a user without roles.
            IDictionary<string, string> parameters = new Dictionary<string, string>() { { "userId", userId } };
            var response = Get<UserRoleResponseMessage>("Role", "GetByUserId", parameters);
            if (response.Roles is null) throw new Exception("Onverwachte fout opgetreden.");
            return response.Roles;
        }
    }
}
