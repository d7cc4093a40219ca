// Stand-in for Duende.AccessTokenManagement.OpenIdConnect, which NuGet does not serve here:
// a store in memory that keeps one token a signed-in user.
using System.Collections.Concurrent;
using System.Security.Claims;

namespace Duende.AccessTokenManagement.OpenIdConnect
{
    public class InMemoryUserTokenStore : IUserTokenStore
    {
        private readonly ConcurrentDictionary<string, UserToken> _tokens = new();

        public Task<UserToken> GetTokenAsync(ClaimsPrincipal user)
        {
            var key = Key(user);
            if (key is not null && _tokens.TryGetValue(key, out var token))
                return Task.FromResult(token);
            return Task.FromResult(new UserToken { Error = "No token stored for this user." });
        }

        public Task StoreTokenAsync(ClaimsPrincipal user, UserToken token)
        {
            var key = Key(user) ?? throw new InvalidOperationException("The user has no name or subject claim.");
            _tokens[key] = token;
            return Task.CompletedTask;
        }

        private static string? Key(ClaimsPrincipal user)
            => user.FindFirst("sub")?.Value ?? user.Identity?.Name;
    }
}
