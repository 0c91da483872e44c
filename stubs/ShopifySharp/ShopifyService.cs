// Stands for the ShopifySharp client library (not served by any registry): the base of the services, the retry policy and the error.
using System.Globalization;
using System.Net;
using ShopifySharp.Credentials;
using ShopifySharp.Lists;
using ShopifySharp.Services;

namespace ShopifySharp
{
    /// <summary>
    /// Base of every service: one shop (its address and access token) and the REST calls made to it.
    /// </summary>
    public abstract class ShopifyService
    {
        private static RetryExecutionPolicy _globalExecutionPolicy;

        private readonly RestClient _client;

        protected ShopifyService(string shopUrl, string accessToken)
        {
            _client = new RestClient(new ShopCredentials(shopUrl, accessToken));
        }

        /// <summary>
        /// The policy that every service consults for each call from then on (none: each call is sent once).
        /// </summary>
        public static void SetGlobalExecutionPolicy(RetryExecutionPolicy executionPolicy)
        {
            _globalExecutionPolicy = executionPolicy;
        }

        protected async Task<T> GetItemAsync<T>(string path, string rootKey, IEnumerable<KeyValuePair<string, string>> query = null)
        {
            var response = await _client.SendAsync(HttpMethod.Get, path, query, null, _globalExecutionPolicy);
            return ShopifyJson.Read<T>(response.Json, rootKey);
        }

        protected async Task<ListResult<T>> GetListAsync<T>(string path, string rootKey, IEnumerable<KeyValuePair<string, string>> query = null)
        {
            var response = await _client.SendAsync(HttpMethod.Get, path, query, null, _globalExecutionPolicy);
            return new ListResult<T>(ShopifyJson.Read<List<T>>(response.Json, rootKey) ?? new List<T>(), response.NextPageInfo);
        }

        /// <summary>
        /// Sends the item as JSON, wrapped in requestRootKey (unwrapped when it is null), and reads the answer's responseRootKey.
        /// </summary>
        protected async Task<T> SendItemAsync<T>(HttpMethod method, string path, string requestRootKey, object item, string responseRootKey)
        {
            var body = ShopifyJson.Write(requestRootKey, item);
            var response = await _client.SendAsync(method, path, null, body, _globalExecutionPolicy);
            return ShopifyJson.Read<T>(response.Json, responseRootKey);
        }
    }

    /// <summary>
    /// Retries a call that the shop rate-limits (429), after the wait its Retry-After header asks for.
    /// </summary>
    public class RetryExecutionPolicy
    {
        private const int MaxAttempts = 5;

        internal async Task<HttpResponseMessage> Run(Func<Task<HttpResponseMessage>> send)
        {
            for (int attempt = 1; ; attempt++)
            {
                var response = await send();
                if (response.StatusCode != HttpStatusCode.TooManyRequests || attempt == MaxAttempts)
                {
                    return response;
                }
                var wait = TimeSpan.FromSeconds(1);
                if (response.Headers.TryGetValues("Retry-After", out var values)
                    && double.TryParse(values.First(), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                {
                    wait = TimeSpan.FromSeconds(seconds);
                }
                response.Dispose();
                await Task.Delay(wait);
            }
        }
    }

    /// <summary>
    /// A call answered with a non-success status.
    /// </summary>
    public class ShopifyException : Exception
    {
        public HttpStatusCode StatusCode { get; }
        public string Body { get; }

        public ShopifyException(HttpStatusCode statusCode, string body)
            : base($"({(int)statusCode} {statusCode}) {body}")
        {
            StatusCode = statusCode;
            Body = body;
        }
    }
}
