// Stand-in for Duende.AccessTokenManagement.OpenIdConnect, which NuGet does not serve here:
// written from its callers in src/, with only the members they use.
namespace Duende.AccessTokenManagement.OpenIdConnect
{
    /// <summary>
    /// The tokens kept for one signed-in user. A token that carries an error holds no tokens.
    /// </summary>
    public class UserToken
    {
        public string? AccessToken { get; set; }
        public string? AccessTokenType { get; set; }
        public DateTimeOffset Expiration { get; set; }
        public string? RefreshToken { get; set; }
        public string? Scope { get; set; }
        public string? Error { get; set; }
        public bool IsError => Error is not null;
    }
}
