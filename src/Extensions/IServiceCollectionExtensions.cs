/*
 * Registers the Landarel and identity-provider proxy services with dependency injection. It first
 * reads both API base addresses from configuration and throws during startup if either is blank.
 * SecurityService is scoped and built by ActivatorUtilities with an HttpClient from a named
 * client. The named client's configure delegate runs when CreateClient is called, so registering
 * it after the AddScoped line still gives that client the Landarel address. Every other service
 * becomes a typed client, and its base address depends on which API it calls.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Landarel.ServiceProxy.IDP;

namespace Landarel.ServiceProxy.Extensions
{
    public static class IServiceCollectionExtensions
    {
        /// <summary>
        /// Must run before the service provider is built. Configuration keys use the
        /// colon-separated section path, so "APIs:Landarel" reads the Landarel entry of the APIs
        /// section.
        /// </summary>
        public static IServiceCollection AddProxyServices(this IServiceCollection services, ConfigurationManager configurationManager)
        {
            // A missing, empty or whitespace-only value stops startup with an exception, instead
            // of failing later on the first request.
            if (string.IsNullOrWhiteSpace(configurationManager["APIs:Landarel"]))
                throw new Exception("Landarel API niet ingesteld.");
            // new Uri needs an absolute URI here. A value without a scheme, such as a bare host
            // name, throws UriFormatException during startup.
            var landarelApi = new Uri(configurationManager["APIs:Landarel"] ?? string.Empty);

            // Applies the same blank-value rule to the identity provider address, with its own
            // message, so the error names the missing setting.
            if (string.IsNullOrWhiteSpace(configurationManager["APIs:IDP"] ?? string.Empty))
                throw new Exception("Landarel IDP API niet ingesteld.");
            // This Uri is captured only by the four client lambdas under the IDP heading.
            // landarelApi is captured by all the others.
            var idpApi = new Uri(configurationManager["APIs:IDP"] ?? string.Empty);

            // LANDAREL
            services.AddScoped(sp => ActivatorUtilities.CreateInstance<SecurityService>(sp, sp.GetRequiredService<IHttpClientFactory>().CreateClient(nameof(SecurityService))));
            // SecurityService is scoped and takes its HttpClient from the named client below, so
            // its state lasts the scope. The other services are transient; AddHttpClient registers
            // each as a typed client whose HttpClient comes from the factory with this base address.
            services.AddHttpClient(nameof(SecurityService), client => { client.BaseAddress = landarelApi; });

            // Each pair follows one pattern: the plain transient registration comes first and the
            // typed-client registration second. Resolving the service uses the later registration,
            // so the instance receives a factory-made HttpClient.
            services.AddTransient<AbonnementService>();
            // Relative request paths are resolved against this base address. Under standard Uri
            // rules, a base path without a trailing slash loses its last segment, so a configured
            // path should end in a slash.
            services.AddHttpClient<AbonnementService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<AnalyseService>();
            services.AddHttpClient<AnalyseService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<AuditTrailService>();
            services.AddHttpClient<AuditTrailService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<BedrijfService>();
            services.AddHttpClient<BedrijfService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<BeheerService>();
            services.AddHttpClient<BeheerService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<BronService>();
            services.AddHttpClient<BronService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<ContractService>();
            services.AddHttpClient<ContractService>(client => { client.BaseAddress = landarelApi; });

            // The Documents qualifier selects the document proxies defined in
            // Landarel.ServiceProxy.Documents. They use the same Landarel base address as their
            // neighbours.
            services.AddTransient<Documents.DataModelService>();
            services.AddHttpClient<Documents.DataModelService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<Documents.DataSetService>();
            services.AddHttpClient<Documents.DataSetService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<ExportImportService>();
            services.AddHttpClient<ExportImportService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<MerkService>();
            services.AddHttpClient<MerkService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<OrganisatieService>();
            services.AddHttpClient<OrganisatieService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<ReviewService>();
            services.AddHttpClient<ReviewService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<RolService>();
            services.AddHttpClient<RolService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<TekstregelCriteriaService>();
            services.AddHttpClient<TekstregelCriteriaService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<TekstregelService>();
            services.AddHttpClient<TekstregelService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<TermService>();
            services.AddHttpClient<TermService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<Documents.TemplateService>();
            services.AddHttpClient<Documents.TemplateService>(client => { client.BaseAddress = landarelApi; });

            services.AddTransient<ToepassingsgebiedService>();
            services.AddHttpClient<ToepassingsgebiedService>(client => { client.BaseAddress = landarelApi; });

            // IDP
            services.AddTransient<ApiScopeService>();
            // From here on the base address is idpApi, so these four services call the identity
            // provider API rather than the Landarel API.
            services.AddHttpClient<ApiScopeService>(client => { client.BaseAddress = idpApi; });

            services.AddTransient<ClientService>();
            services.AddHttpClient<ClientService>(client => { client.BaseAddress = idpApi; });

            services.AddTransient<RoleService>();
            // RoleService is a different type from RolService above. Each has its own registration
            // and base address.
            services.AddHttpClient<RoleService>(client => { client.BaseAddress = idpApi; });

            services.AddTransient<UserService>();
            services.AddHttpClient<UserService>(client => { client.BaseAddress = idpApi; });

            // Returns the same collection so the call can be chained with further registrations.
            return services;
        }
    }
}
