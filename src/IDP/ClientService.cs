/*
 * Wraps client operations on the identity provider: listing, lookup by id, adding and editing,
 * each done by one inherited Get or Post call with "Client" as the resource name. Every method
 * reads the Clients collection of ClientResponseMessage, and a null collection becomes a generic
 * Exception, so callers get a DTO or collection or an exception, never null.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.IDP;
using Landarel.Dto.IDP.Messages;

namespace Landarel.ServiceProxy.IDP
{
    public class ClientService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, Duende.AccessTokenManagement.OpenIdConnect.IUserTokenManagementService tokenManagementService, ILogger<ClientService> logger)
        : IdpApiService(client, authenticationStateProvider, tokenManagementService, logger)
    {
        public ICollection<ClientDto> GetAll()
        {
            var response = Get<ClientResponseMessage>("Client", "GetAll");
            if (response.Clients is null)
                throw new Exception("Onverwachte fout opgetreden.");
            return response.Clients;
        }

        public ClientDto GetById(string id)
        {
            var parameters = new Dictionary<string, string>() 
            {
                { "Id", id }
            };

            var response = Get<ClientResponseMessage>("Client", "GetById", parameters);
            if (response.Clients is null)
                throw new Exception("Onverwachte fout opgetreden.");
            // A null list and an empty list give different messages here, so "not found" can be
            // told apart from other failures; with several matches the first one is returned.
            if (!response.Clients.Any())
                throw new Exception("Client niet gevonden.");
            return response.Clients.First();
        }

        public ClientDto Add(ClientDto client)
        {
            var response = Post<ClientRequestMessage, ClientResponseMessage>("Client", "Add", new ClientRequestMessage(client));
            if (response.Clients is null)
                throw new Exception("Onverwachte fout opgetreden.");
            // Add expects exactly one client back; zero or several results throw, and the returned
            // DTO comes from the response, not from the argument passed in.
            if (response.Clients.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");
                
            return response.Clients.First();
        }

        public ClientDto Edit(ClientDto client)
        {
            var response = Post<ClientRequestMessage, ClientResponseMessage>("Client", "Edit", new ClientRequestMessage(client));
            if (response.Clients is null)
                throw new Exception("Onverwachte fout opgetreden.");
            // Edit follows the same single-result rule as Add.
            if (response.Clients.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");
                
            return response.Clients.First();
        }
    }
}
