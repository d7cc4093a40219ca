/*
 * Checks what AddProxyServices registers and how it guards against missing addresses. A fresh
 * collection is used only to list the proxy types, meaning those deriving from RemoteApiService.
 * Each type is then resolved from the fixture's fully built container, where token management and
 * the user are present too.
 */
using Landarel.ServiceProxy.Extensions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Landarel.ServiceProxy.Tests
{
    [Collection("StandIn")]
    public class ProxyServicesTests(StandInFixture standIn)
    {
        [Fact]
        public void AddProxyServices_ResolvesEveryProxyItRegisters()
        {
            var services = new ServiceCollection();
            services.AddProxyServices(new ConfigurationManager { ["APIs:Landarel"] = "http://127.0.0.1/api/", ["APIs:IDP"] = "http://127.0.0.1/idp/" });
            // Distinct keeps a type registered more than once from being counted twice.
            var proxies = services.Select(s => s.ServiceType).Where(t => t.IsSubclassOf(typeof(RemoteApiService))).Distinct().ToList();

            Assert.Contains(typeof(Documents.DataSetService), proxies);
            // This count must change whenever a proxy is added or removed.
            Assert.Equal(24, proxies.Count);
            foreach (var proxy in proxies)
                Assert.IsAssignableFrom(proxy, standIn.Services.GetRequiredService(proxy));
        }

        [Theory]
        [InlineData("APIs:Landarel", "Landarel API niet ingesteld.")]
        [InlineData("APIs:IDP", "Landarel IDP API niet ingesteld.")]
        public void AddProxyServices_WithoutAnAddress_Throws(string setting, string message)
        {
            var configuration = new ConfigurationManager { ["APIs:Landarel"] = "http://127.0.0.1/api/", ["APIs:IDP"] = "http://127.0.0.1/idp/" };
            // A null value counts as missing, and each case expects the message for its own
            // setting.
            configuration[setting] = null;

            var exception = Assert.Throws<Exception>(() => new ServiceCollection().AddProxyServices(configuration));
            Assert.Equal(message, exception.Message);
        }
    }
}
