/*
 * Gives the derived proxies helpers that turn a service name, a method name and optional query
 * parameters into an HTTP call. Each helper first runs SetAccessToken, which waits for the current
 * user and then for that user's token, and writes the Authorization header onto the injected
 * client's DefaultRequestHeaders; only after that is the URI from GetUri sent. The header lives on
 * that client, so each call replaces it rather than adding one.
 */
using System.Net.Http.Headers;
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.Messages;
using Landarel.Framework.Extensions;
using Landarel.ServiceProxy.Extensions;

namespace Landarel.ServiceProxy
{
    /// <summary>
    /// Base of every proxy. Each request carries the signed-in user's access token as its Bearer
    /// token and goes to the client's base address joined with "service/method".
    /// </summary>
    public abstract class RemoteApiService
    {
        private readonly HttpClient _client;
        private readonly AuthenticationStateProvider _authenticationStateProvider;
        private readonly IUserTokenManagementService _tokenManagementService;

        protected RemoteApiService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger logger)
        {
            _client = client;
            _authenticationStateProvider = authenticationStateProvider;
            _tokenManagementService = tokenManagementService;
            Logger = logger;
        }

        protected ILogger Logger { get; }

        protected Uri GetUri(string service, string method, IDictionary<string, string>? parameters = null)
        {
            // Relative resolution drops the base's last segment unless BaseAddress ends with "/":
            // a base of ".../api/" gives ".../api/Bron/GetAll", but ".../api" gives
            // ".../Bron/GetAll". A null BaseAddress throws here.
            var builder = new UriBuilder(new Uri(_client.BaseAddress!, $"{service}/{method}"));
            // ToQueryString gives, for example, "id=5", and UriBuilder adds the "?"; with no
            // parameters the empty string leaves no query at all.
            builder.Query = parameters?.ToQueryString() ?? string.Empty;
            return builder.Uri;
        }

        protected T Get<T>(string service, string method, IDictionary<string, string>? parameters = null) where T : ResponseMessage
        {
            SetAccessToken();
            return _client.Get<T>(GetUri(service, method, parameters));
        }

        protected HttpResponseMessage Get(Uri uri)
        {
            SetAccessToken();
            // Blocks until the response arrives. An error status is returned, not thrown, and a
            // failure to send surfaces as an AggregateException.
            return _client.GetAsync(uri).Result;
        }

        protected TResponse Post<TRequest, TResponse>(string service, string method, TRequest request) where TRequest : RequestMessage where TResponse : ResponseMessage
        {
            SetAccessToken();
            return _client.Post<TRequest, TResponse>(GetUri(service, method), request);
        }

        protected Task<HttpResponseMessage> PostMultipartFormData(string service, string method, MultipartFormDataContent content)
        {
            SetAccessToken();
            return _client.PostAsync(GetUri(service, method), content);
        }

        private void SetAccessToken()
        {
            var user = _authenticationStateProvider.GetAuthenticationStateAsync().Result.User;
            var token = _tokenManagementService.GetAccessTokenAsync(user).Result;
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken);
        }
    }
}
