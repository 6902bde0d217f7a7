/*
 * Wraps HTTP calls to a remote API whose base address is fixed at construction, returning status,
 * body or error text in an APIResult instead of throwing for HTTP failures. A derived class first
 * calls AuthorizeAsync to store a token, then calls the Execute methods, which refuse locally with
 * 401 when auth is required but no token is held. Every call builds its own handler and HttpClient
 * and disposes them afterwards, so only the token, the auth cookie name and the error properties
 * carry over between calls.
 */
using Microsoft.Owin.Security.Cookies;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Web;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;
using BrareTra.ToolBox.Functions;

namespace BrareTra.RALNOTEC.IDMIntegration
{
	/// <summary>
	/// Derived classes set AuthCookieName before authenticated calls if the API expects the token
	/// in a cookie rather than a Bearer header.
	/// </summary>
	internal abstract class BaseAPIService
	{
		protected Uri _baseUri;
		private string _lastAuthError = "";
		private string Token_ = "";
		private bool useJSON_;

		public HttpStatusCode LastStatus { get; private set; }
		public Exception LastException { get; private set; }
		public string LastAuthError { get { return _lastAuthError; } }
		public string Token { get { return this.Token_; } protected set { this.Token_ = value; } }
		/// <summary>
		/// True for both null and empty; a null access_token in a successful token reply therefore
		/// counts as no token.
		/// </summary>
		public bool NoToken { get { return this.Token_ == null || this.Token_ == ""; } }

		List<MediaTypeFormatter> formatters_ = new List<MediaTypeFormatter>();

		public BaseAPIService(string uri, bool useJSON = false)
		{
			this._baseUri = new Uri(uri);
			this.useJSON_ = useJSON;
		}

		/// <summary>
		/// Only the auth error is reset here; an earlier Token is kept.
		/// </summary>
		protected void ClearErrors()
		{
			this._lastAuthError = "";
		}

		protected string AuthCookieName { get; set; } = null;

		/// <summary>
		/// Used to get an access token from the API so it can be used to authenticate with the API moving forward
		/// </summary>
		/// <param name="request">The POST request to be used to generate the token</param>
		protected async Task<bool> AuthorizeAsync(HttpRequestMessage request)
		{
			// Token is not cleared first, so if this request fails the method still returns true
			// when an earlier token is held.
			this.ClearErrors();
			WebRequestHandler handler;

			handler = this.MakeWebRequestHandler();
			using (var client = new HttpClient(handler))
			{
				// requireAuth is false, so no cookie or Bearer header is added and the null
				// container is never used.
				this.ConfigClientForAuthentication(client, false, null);
				var response = await client.SendAsync(request).ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var result = await response.Content.ReadAsAsync<BaseAPIService.TokenResult>().ConfigureAwait(false);
					this.Token = result.access_token;
				}
				else
				{
					// A failed token request is read as a TokenError body, and only its
					// description is kept in LastAuthError.
					var result = await response.Content.ReadAsAsync<BaseAPIService.TokenError>().ConfigureAwait(false);
					this._lastAuthError = result.error_description;
				}
			}
			return !this.NoToken;
		}

		/// <summary>
		/// Used to get an access token from the API so it can be used to authenticate with the API moving forward
		/// </summary>
		/// <param name="tokenContent">The form content posted to generate the token</param>
		protected async Task<bool> AuthorizeAsync(FormUrlEncodedContent tokenContent)
		{
			// The token endpoint is the base URI extended with "token".
			var request = new HttpRequestMessage(HttpMethod.Post, this._baseUri.Append("token"))
			{ Content = tokenContent, };
			return await this.AuthorizeAsync(request).ConfigureAwait(false);
		}

		/// <summary>
		/// To upload a file
		/// </summary>
		/// <param name="toUpload">Stream of the file</param>
		/// <returns>Returns the result of the upload</returns>
		protected async Task<APIResult> ExecuteAPIUploadAsync(string method, Stream toUpload, bool requireAuth = false, string contentType = "application/octet-stream")
		{
			APIResult rv = new APIResult();
			WebRequestHandler handler;
			HttpResponseMessage response;

			// No request is sent; the caller gets 401 with a message instead.
			if (requireAuth && this.NoToken)
			{
				rv.ExceptionText = "No API credentials have been provided.";
				rv.HTTPCode = HttpStatusCode.Unauthorized;
			}
			else
			{
				handler = this.MakeWebRequestHandler();
				using (var client = new HttpClient(handler))
				{
					// The handler's own cookie container is passed so a token cookie, when used,
					// goes out with this request.
					this.ConfigClientForAuthentication(client, requireAuth, handler.CookieContainer);
					if (toUpload != null)
					{
						// Rewinds a stream that was already read, so the whole file is sent rather
						// than only the unread remainder.
						if (toUpload.CanSeek)
							toUpload.Seek(0, System.IO.SeekOrigin.Begin);
						using (var data = new StreamContent(toUpload))
						{
							var req = new HttpRequestMessage(HttpMethod.Post, this._baseUri.Append(method))
							{ Content = data, };
							data.Headers.ContentType = new MediaTypeHeaderValue(contentType);
							response = await client.SendAsync(req).ConfigureAwait(false);
							rv.HTTPCode = response.StatusCode;
							if (response.IsSuccessStatusCode)
							{
								rv.Result = response.Content.ReadAsStringAsync().Result;
								rv.HasResult = true;
							}
							else
							{
								rv.ExceptionText = response.Content.ReadAsStringAsync().Result;
							}
						}
					}
					else
					{
						// A null stream is reported as 417 without contacting the server.
						rv.ExceptionText = "No stream provided.";
						rv.HTTPCode = HttpStatusCode.ExpectationFailed;
					}
				}
			}
			return rv;
		}

		protected async Task<APIResult<T>> ExecuteAPIPostAsync<T, Y>(string method, Y toPost, bool requireAuth = false)
		{
			APIResult<T> rv = new APIResult<T>();
			WebRequestHandler handler;
			HttpResponseMessage response;
			APIResult reply;

			if (requireAuth && this.NoToken)
			{
				rv.ExceptionText = "No API credentials have been provided.";
				rv.HTTPCode = HttpStatusCode.Unauthorized;
			}
			else
			{
				handler = this.MakeWebRequestHandler();
				using (var client = new HttpClient(handler))
				{
					this.ConfigClientForAuthentication(client, requireAuth, handler.CookieContainer);
					if (toPost == null)
					{
						// A null payload is sent as an empty JSON object "{}" rather than as an
						// empty body.
						response = await client.PostAsync(this._baseUri.Append(method), new StringContent("{}", System.Text.Encoding.UTF8, "application/json")).ConfigureAwait(false);
					}
					else
					{
						response = await client.PostAsJsonAsync<Y>(this._baseUri.Append(method), toPost).ConfigureAwait(false);
					}
					rv.HTTPCode = response.StatusCode;
					if (response.IsSuccessStatusCode)
					{
						// When the caller asks for APIResult itself, the reply's fields are merged
						// into rv instead of being placed in Result.
						if (typeof(T) == typeof(APIResult))
						{
							reply = response.Content.ReadAsAsync<APIResult>().Result;
							rv.Merge(reply);
							rv.HasResult = true; //Regardless of what is in the reply. We had a good conversation with the API.
						}
						else
						{
							rv.Result = await response.Content.ReadAsAsync<T>().ConfigureAwait(false);
							rv.HasResult = true;
						}

					}
					else
					{
						// Error replies normally carry an APIResult body whose fields are merged
						// into the result; any other body is kept as the exception text.
						try
						{
							reply = response.Content.ReadAsAsync<APIResult>().Result;
							rv.Merge(reply);
						}
						catch
						{
							rv.ExceptionText = response.Content.ReadAsStringAsync().Result;
						}
						try
						{
							// Also tries to read the error body as a serialized Exception; any
							// failure leaves LastException null.
							this.LastException = response.Content.ReadAsAsync<Exception>().Result;
						}
						catch
						{
							this.LastException = null;
						}
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// To make GET requests to the API
		/// </summary>
		/// <param name="method">The method to be invoked on the API (make sure to add leading '/')</param>
		/// <returns>Returns the response from the API (use await to get a response from the async call)</returns>
		protected async Task<APIResult<T>> ExecuteAPIAsync<T>(string method, bool requireAuth = false, string httpType = "GET")
		{
			APIResult<T> rv = new APIResult<T>();
			WebRequestHandler handler;
			HttpResponseMessage response;
			APIResult reply;

			if (requireAuth && this.NoToken)
			{
				rv.ExceptionText = "No API credentials have been provided.";
				rv.HTTPCode = HttpStatusCode.Unauthorized;
			}
			else
			{
				handler = this.MakeWebRequestHandler();
				using (var client = new HttpClient(handler))
				{
					this.ConfigClientForAuthentication(client, requireAuth, handler.CookieContainer);
					// httpType is mapped by exact string, so for example "PUT" becomes PUT but
					// "put" becomes GET.
					var req = new HttpRequestMessage(MapStrToHTTPMethod(httpType), this._baseUri.Append(method));
					response = await client.SendAsync(req).ConfigureAwait(false);
					rv.HTTPCode = response.StatusCode;
					if (response.IsSuccessStatusCode)
					{
						if (typeof(T) == typeof(APIResult))
						{
							reply = response.Content.ReadAsAsync<APIResult>().Result;
							rv.Merge(reply);
							rv.HasResult = true; //Regardless of what is in the reply. We had a good conversation with the API.
						}
						else
						{
							rv.Result = await response.Content.ReadAsAsync<T>().ConfigureAwait(false);
							rv.HasResult = true;
						}
					}
					else
					{
						// Same error handling as ExecuteAPIPostAsync: merge an APIResult body,
						// otherwise keep the raw text as ExceptionText.
						try
						{
							reply = response.Content.ReadAsAsync<APIResult>().Result;
							rv.Merge(reply);
						}
						catch
						{
							rv.ExceptionText = response.Content.ReadAsStringAsync().Result;
						}
						try
						{
							this.LastException = response.Content.ReadAsAsync<Exception>().Result;
						}
						catch
						{
							this.LastException = null;
						}
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Every request asks for JSON, and when auth is required the token goes either in the
		/// named cookie or in a Bearer Authorization header, never in both.
		/// </summary>
		private void ConfigClientForAuthentication(HttpClient client, bool requireAuth, CookieContainer cc)
		{
			client.DefaultRequestHeaders.Accept.Clear();
			client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

			if (requireAuth && this.AuthCookieName != null)
			{
				System.Net.Cookie cookie = new System.Net.Cookie(this.AuthCookieName, this.Token);
				// The cookie is scoped to the base URI, so it is only sent to that host and path.
				cc.Add(this._baseUri, cookie);
			}
			else if (requireAuth)
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", this.Token);
		}

		/// <summary>
		/// Applies the same Accept header and auth choice as ConfigClientForAuthentication.
		/// </summary>
		private void ConfigClientForAuthenticationNoContent(HttpClient client, bool requireAuth, CookieContainer cc)
		{
			client.DefaultRequestHeaders.Accept.Clear();
			client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

			if (requireAuth && this.AuthCookieName != null)
			{
				System.Net.Cookie cookie = new System.Net.Cookie(this.AuthCookieName, this.Token);
				cc.Add(this._baseUri, cookie);
			}
			else if (requireAuth)
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", this.Token);
		}

		/// <summary>
		/// Any value other than exactly "POST" or "PUT", including null, maps to GET.
		/// </summary>
		private HttpMethod MapStrToHTTPMethod(string str)
		{
			if (str == "POST")
				return HttpMethod.Post;
			else if (str == "PUT")
				return HttpMethod.Put;
			else
				return HttpMethod.Get;
		}

		/// <summary>
		/// When no container is passed, the handler keeps its default cookie container, which
		/// ConfigClientForAuthentication adds the auth cookie to.
		/// </summary>
		private WebRequestHandler MakeWebRequestHandler(CookieContainer cc = null)
		{
			WebRequestHandler rv = new WebRequestHandler();
			rv.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
			if (cc != null)
				rv.CookieContainer = cc;
			return rv;
		}

		/// <summary>
		/// Accepts a server certificate only when the platform reports no SSL policy errors; a name
		/// mismatch or an untrusted chain fails the request.
		/// </summary>
		private bool MyRemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors != SslPolicyErrors.None)
			{
				return false;
			}
			return true;
		}

		#region TokenCall

		/// <summary>
		/// Property names follow the JSON field names of the token reply so they bind by name when
		/// deserialized.
		/// </summary>
		private class TokenResult
		{
			public string access_token { get; set; }
			public string invalid_grant { get; set; }
		}

		/// <summary>
		/// Shape of a failed token reply; only error_description is read.
		/// </summary>
		private class TokenError
		{
			public string error { get; set; }
			public string error_description { get; set; }
		}

		#endregion
	}
}
