/*
 * Synchronous JSON helpers on HttpClient: they block on the async calls and turn an empty or
 * unsuccessful ResponseMessage into an exception. The exception carries the first server error
 * message when one exists.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Landarel.Dto.Messages;

namespace Landarel.ServiceProxy.Extensions
{
    public static class HttpClientExtensions
    {
        public static T Get<T>(this HttpClient httpClient, Uri uri) where T : ResponseMessage
        {
            // GetFromJsonAsync throws on a non-success HTTP status before any check here. Blocking
            // on Result wraps that failure in an AggregateException.
            var responseMessage = httpClient.GetFromJsonAsync<T>(uri).Result;
            if (responseMessage is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            if (!responseMessage.IsSucceeded)
            {
                throw new Exception(responseMessage.ErrorMessages.FirstOrDefault() ?? "Onbekende fout opgetreden.");
            }

            return responseMessage;
        }

        public static TResponse Post<TRequest, TResponse>(this HttpClient httpClient, Uri uri, TRequest request) where TRequest : RequestMessage where TResponse : ResponseMessage
        {
            var httpResponseMessage = httpClient.PostAsJsonAsync(uri, request).Result;
            if (!httpResponseMessage.IsSuccessStatusCode) throw new Exception("Onbekende fout opgetreden.");

            // Case-insensitive names match the web defaults used by GetFromJsonAsync, so both
            // helpers bind the same JSON. An empty body throws JsonException, while a literal null
            // reaches the check below.
            var responseMessage = JsonSerializer.Deserialize<TResponse>(httpResponseMessage.Content.ReadAsStringAsync().Result, new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = true
            });

            if (responseMessage is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            if (!responseMessage.IsSucceeded)
            {
                throw new Exception(responseMessage.ErrorMessages.FirstOrDefault() ?? "Onbekende fout opgetreden.");
            }

            return responseMessage;
        }
    }
}
