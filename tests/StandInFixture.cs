/*
 * Builds the environment the integration tests share: one in-process server on a real port, and
 * containers wired as a front end wires them. Container is the only place a provider is assembled.
 * The fixture keeps one for u1 against its own server, while RuleTests calls Container for
 * variants with a fixed-answer handler or without a stored token. The StandIn collection makes the
 * classes that name it reuse one instance, so the server starts once.
 */
using System.Net;
using System.Security.Claims;
using System.Text;
using Duende.AccessTokenManagement.OpenIdConnect;
using Landarel.ServiceProxy.Extensions;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Landarel.ServiceProxy.Tests
{
    /// <summary>
    /// Starts the stand-in of stubs/Api on a free port of 127.0.0.1 and joins the proxies as a
    /// front end does: the settings, AddProxyServices, the token management and a signed-in user.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        /// <summary>
        /// The access token stored for each user that Container signs in. RuleTests expects it in
        /// the bearer header.
        /// </summary>
        public const string Token = "token-van-u1";
        private readonly WebApplicationFactory<Program> _standIn = new();

        public StandInFixture()
        {
            // Port 0 lets the system pick a free port. The server must be started before its
            // address can be read.
            _standIn.UseKestrel(0);
            _standIn.StartServer();
            var address = _standIn.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
            // Both APIs share one host and differ by path, the address followed by /api/ or /idp/.
            Settings = new Dictionary<string, string?> { ["APIs:Landarel"] = $"{address}/api/", ["APIs:IDP"] = $"{address}/idp/" };
            Services = Container(Settings, User("u1"));
        }

        public Dictionary<string, string?> Settings { get; }
        public ServiceProvider Services { get; }

        public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

        public static ClaimsPrincipal User(string subject)
            => new(new ClaimsIdentity(new[] { new Claim("sub", subject) }, "oidc"));

        public static ServiceProvider Container(IDictionary<string, string?> settings, ClaimsPrincipal user, HttpMessageHandler? handler = null, bool withToken = true)
        {
            var configuration = new ConfigurationManager();
            configuration.AddInMemoryCollection(settings);
            var authenticationStateProvider = new ServerAuthenticationStateProvider();
            // The proxies see the user set here through the AuthenticationStateProvider registered
            // below.
            authenticationStateProvider.SetAuthenticationState(Task.FromResult(new AuthenticationState(user)));

            var services = new ServiceCollection();
            services.AddLogging();
            services.AddProxyServices(configuration);
            services.AddOpenIdConnectAccessTokenManagement();
            services.AddSingleton<AuthenticationStateProvider>(authenticationStateProvider);
            // Every HttpClient from the factory gets this same handler instance, so LastRequest
            // shows the latest request of any proxy.
            if (handler is not null)
                services.ConfigureHttpClientDefaults(client => client.ConfigurePrimaryHttpMessageHandler(() => handler));

            var provider = services.BuildServiceProvider();
            // The token goes into the provider's own singleton store, so only this container
            // carries it. withToken false leaves the store empty.
            if (withToken)
                provider.GetRequiredService<IUserTokenStore>().StoreTokenAsync(user, new UserToken { AccessToken = Token }).Wait();
            return provider;
        }

        public void Dispose()
        {
            // The container is released before the server it sends to.
            Services.Dispose();
            _standIn.Dispose();
        }
    }

    /// <summary>
    /// Classes marked [Collection("StandIn")] share one StandInFixture and run one after another,
    /// never in parallel.
    /// </summary>
    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }

    /// <summary>
    /// Answers every request with the same reply, for what the stand-in never answers, and keeps
    /// the last request.
    /// </summary>
    public class FixedAnswerHandler(HttpStatusCode status, string body) : HttpMessageHandler
    {
        /// <summary>
        /// Read on each send, so changing it changes every later answer.
        /// </summary>
        public string Body { get; set; } = body;
        public HttpRequestMessage? LastRequest { get; private set; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            LastRequest = request;
            return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(Body, Encoding.UTF8, "application/json") });
        }
    }
}
