/*
 * Wraps a remote integration API in four async calls and one blocking call, each of which first
 * calls InitCookieContainer and then takes a client from BuildHttpClient, both from the base
 * class. AuthorizeAsync sends an integration token and copies the cookies held for SiteUri onto
 * the current ASP.NET response. RegisterAsync and InfoAsync parse the response body only on HTTP
 * 200 and return a status-only result otherwise, while UploadAsync and AuthorizeAsync report the
 * status alone. If GetAsync or PostAsync yields no response, Register, Info and Upload return null
 * and Authorize returns a result with status 0.
 */
using System.IO;
using System.Threading.Tasks;
using System.Net;
using Microsoft.Owin.Security;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    class IDMIntegrationWebApiService : BaseAPIService, IIDMIntegrationWebApiService
    {
        async public Task<APIResult> AuthorizeAsync(string integrationToken)
        {
            // reset the cookie
            InitCookieContainer();

            // call the validation 
            APIResult responseObj = new APIResult();
            var httpClient = BuildHttpClient();

            // The token is URL-encoded so characters such as + or & in it don't break the query
            // string.
            var query = $"{ApiPath}/Authorize?integrationToken={WebUtility.UrlEncode(integrationToken)}";

            // Captured before the await: with ConfigureAwait(false) the continuation can run on a
            // thread where HttpContext.Current is null, and the cookie loop below needs this
            // response.
            var httpContext = System.Web.HttpContext.Current;
            var response = await httpClient.GetAsync(query).ConfigureAwait(false);
            if (response != null)
            {
                // create the cookies
                var cookieEnumerator = CookieContainer.GetCookies(SiteUri).GetEnumerator();
                // Only name and value are copied, so the domain, path, expiry and HttpOnly
                // settings of the server's cookie are not carried over.
                while (cookieEnumerator.MoveNext())
                {
                    var cookie = (System.Net.Cookie)cookieEnumerator.Current;
                    httpContext.Response.AppendCookie(new System.Web.HttpCookie(cookie.Name, cookie.Value));
                }

                // Any status is stored, not just 200; callers tell success apart through Success.
                responseObj.HttpStatus = response.StatusCode;
            }

            return responseObj;
        }

        async public Task<APIResult<RegisterResult>> RegisterAsync(RegisterRequest request)
        {
            InitCookieContainer();

            // Stays null if no response comes back.
            APIResult<RegisterResult> responseObj = null;
            var httpClient = BuildHttpClient();

            var content = new JsonContent(request);
            content.Headers.ContentType.MediaType = "application/json";
            var response = await httpClient.PostAsync($"{ApiPath}/Register", content).ConfigureAwait(false);
            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // On 200 the whole result, Data included, is built from the response body.
                    responseObj = await response.Content.Read<APIResult<RegisterResult>>().ConfigureAwait(false);
                }
                else
                {
                    // A non-200 reply gives a result with only HttpStatus set and Data left at its
                    // default.
                    responseObj = new APIResult<RegisterResult>
                    {
                        HttpStatus = response.StatusCode
                    };
                }
            }

            return responseObj;
        }

        async public Task<APIResult<RegisterInfo>> InfoAsync()
        {
            InitCookieContainer();

            APIResult<RegisterInfo> responseObj = null;
            var httpClient = BuildHttpClient();

            var response = await httpClient.GetAsync($"{ApiPath}/Info").ConfigureAwait(false);
            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    responseObj = await response.Content.Read<APIResult<RegisterInfo>>().ConfigureAwait(false);
                }
                else
                {
                    responseObj = new APIResult<RegisterInfo>
                    {
                        HttpStatus = response.StatusCode
                    };
                }
            }

            return responseObj;
        }

        async public Task<APIResult> UploadAsync(Stream uploadFrom)
        {
            InitCookieContainer();

            APIResult responseObj = null;
            var httpClient = BuildHttpClient();

            // The caller's stream is sent as the request body, and no Content-Type is set on it
            // here.
            var content = new StreamContent(uploadFrom);
            var response = await httpClient.PostAsync($"{ApiPath}/Upload", content).ConfigureAwait(false);
            if (response != null)
            {
                // The response body is ignored and only the status code is returned.
                responseObj = new APIResult { HttpStatus = response.StatusCode };
            }

            return responseObj;
        }

        public void UseExistingToken(string token)
        {
            InitCookieContainer();

            // call the validation 
            var httpClient = BuildHttpClient();

            // Blocks until the request finishes and then discards the response, so the caller
            // learns nothing of the outcome; a failed request surfaces through .Result as an
            // AggregateException.
            var response = httpClient.GetAsync($"{ApiPath}/UseExistingToken?existingToken={WebUtility.UrlEncode(token)}").Result;
        }
    }
}
