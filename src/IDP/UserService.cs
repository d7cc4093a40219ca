/*
 * Looks up identity-provider users, either all of them or a single user by id or by email, each
 * through one inherited Get call with "User" as the resource name. The single-user lookups require
 * the Users collection to be present and to hold exactly one element.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.IDP;
using Landarel.Dto.IDP.Messages;

namespace Landarel.ServiceProxy.IDP
{
    public class UserService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, Duende.AccessTokenManagement.OpenIdConnect.IUserTokenManagementService tokenManagementService, ILogger<UserService> logger)
        : IdpApiService(client, authenticationStateProvider, tokenManagementService, logger)
    {
        public ICollection<UserDto> GetAll()
        {
            var response = Get<UserResponseMessage>("User", "GetAll");
            if (response.Users is null) throw new Exception("Onverwachte fout opgetreden.");
            return response.Users;
        }

        public UserDto GetById(string id)
        {
            IDictionary<string, string> parameters = new Dictionary<string, string>() { { "id", id } };
            var response = Get<UserResponseMessage>("User", "GetById", parameters);
            if (response.Users is null) throw new Exception("Onbekende fout opgetreden.");
            // A missing user is not reported separately: zero matches and several matches raise
            // the same generic Exception as a null list.
            if (response.Users.Count != 1) throw new Exception("Onbekende fout opgetreden.");
            return response.Users.First();
        }

        public UserDto GetByEmail(string email)
        {
            // Lookup by email follows the same one-result rule, and the email string is sent under
            // the key "email" exactly as passed, with no change to case or whitespace.
            IDictionary<string, string> parameters = new Dictionary<string, string>() { { "email", email } };
            var response = Get<UserResponseMessage>("User", "GetByEmail", parameters);
            if (response.Users is null) throw new Exception("Onbekende fout opgetreden.");
            if (response.Users.Count != 1) throw new Exception("Onbekende fout opgetreden.");
            return response.Users.First();
        }
    }
}
