// Stands for the ShopifySharp client library (not served by any registry): the shop's address and token, the HTTP requests and the JSON they carry.
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using ShopifySharp.Credentials;
using ShopifySharp.Factories;

namespace ShopifySharp.Credentials
{
    /// <summary>
    /// The shop's Admin API address ("{shopUrl}/admin/api/{version}/"; https when the address has no scheme) and its access token.
    /// </summary>
    internal sealed class ShopCredentials
    {
        private const string ApiVersion = "2024-01";

        internal string ApiBase { get; }
        internal string AccessToken { get; }

        internal ShopCredentials(string shopUrl, string accessToken)
        {
            var url = (shopUrl ?? "").Trim().TrimEnd('/');
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                url = "https://" + url;
            }
            ApiBase = $"{url}/admin/api/{ApiVersion}/";
            AccessToken = accessToken;
        }
    }
}

namespace ShopifySharp.Factories
{
    /// <summary>
    /// Builds each request: the resource address, the access token header and the JSON body.
    /// </summary>
    internal static class RequestFactory
    {
        internal static HttpRequestMessage Create(ShopCredentials shop, HttpMethod method, string path,
            IEnumerable<KeyValuePair<string, string>> query, string jsonBody)
        {
            var url = shop.ApiBase + path + ".json";
            var pairs = (query ?? Enumerable.Empty<KeyValuePair<string, string>>())
                .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)).ToList();
            if (pairs.Count > 0)
            {
                url += "?" + string.Join("&", pairs);
            }
            var request = new HttpRequestMessage(method, url);
            request.Headers.Add("X-Shopify-Access-Token", shop.AccessToken);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (jsonBody != null)
            {
                request.Content = new StringContent(jsonBody, Encoding.UTF8, "application/json");
            }
            return request;
        }
    }
}

namespace ShopifySharp.Services
{
    /// <summary>
    /// Sends a request to the shop (through the retry policy, if one is set) and reads the answer:
    /// its JSON and the page_info of the "next" link of its Link header.
    /// </summary>
    internal sealed class RestClient
    {
        private static readonly HttpClient Http = new HttpClient();

        private readonly ShopCredentials _shop;

        internal RestClient(ShopCredentials shop)
        {
            _shop = shop;
        }

        internal async Task<(JObject Json, string NextPageInfo)> SendAsync(HttpMethod method, string path,
            IEnumerable<KeyValuePair<string, string>> query, string jsonBody, RetryExecutionPolicy policy)
        {
            Func<Task<HttpResponseMessage>> send = () => Http.SendAsync(RequestFactory.Create(_shop, method, path, query, jsonBody));
            using var response = policy == null ? await send() : await policy.Run(send);
            var body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new ShopifyException(response.StatusCode, body);
            }
            return (ShopifyJson.Parse(body), NextPageInfo(response));
        }

        // Link: <https://shop/admin/api/v/products.json?limit=250&page_info=abc>; rel="next", <...>; rel="previous"
        private static string NextPageInfo(HttpResponseMessage response)
        {
            if (!response.Headers.TryGetValues("Link", out var values))
            {
                return null;
            }
            foreach (var link in values.SelectMany(v => v.Split(',')))
            {
                var start = link.IndexOf('<');
                var end = link.IndexOf('>');
                if (start < 0 || end < start || !link.Substring(end).Contains("rel=\"next\""))
                {
                    continue;
                }
                var target = new Uri(link.Substring(start + 1, end - start - 1));
                foreach (var pair in target.Query.TrimStart('?').Split('&'))
                {
                    if (pair.StartsWith("page_info="))
                    {
                        return Uri.UnescapeDataString(pair.Substring("page_info=".Length));
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// JSON with snake_case names, nulls left out, and text values kept as text (dates too).
    /// </summary>
    internal static class ShopifyJson
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() },
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
        };

        private static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        internal static string Write(string rootKey, object item)
        {
            object body = rootKey == null ? item : new Dictionary<string, object> { [rootKey] = item };
            return JsonConvert.SerializeObject(body, Settings);
        }

        internal static JObject Parse(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
            {
                return new JObject();
            }
            using var reader = new JsonTextReader(new StringReader(body)) { DateParseHandling = DateParseHandling.None };
            return JObject.Load(reader);
        }

        internal static T Read<T>(JObject json, string rootKey)
        {
            var token = json[rootKey];
            return token == null || token.Type == JTokenType.Null ? default : token.ToObject<T>(Serializer);
        }
    }
}
