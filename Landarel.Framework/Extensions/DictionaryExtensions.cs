namespace Landarel.Framework.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Joins the parameters as an escaped query string without the leading "?", for example
        /// "id=1&amp;naam=a%20b". An empty dictionary gives an empty string.
        /// </summary>
        public static string ToQueryString(this IDictionary<string, string> parameters)
        {
            return string.Join("&", parameters.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));
        }
    }
}
