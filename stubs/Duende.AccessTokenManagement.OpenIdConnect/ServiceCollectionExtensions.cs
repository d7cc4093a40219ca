// Stand-in for Duende.AccessTokenManagement.OpenIdConnect, which NuGet does not serve here:
// the registration that the host calls to add the token store and the token service.
using Microsoft.Extensions.DependencyInjection;

namespace Duende.AccessTokenManagement.OpenIdConnect
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddOpenIdConnectAccessTokenManagement(this IServiceCollection services)
        {
            services.AddSingleton<IUserTokenStore, InMemoryUserTokenStore>();
            services.AddSingleton<IUserTokenManagementService, UserTokenManagementService>();
            return services;
        }
    }
}
