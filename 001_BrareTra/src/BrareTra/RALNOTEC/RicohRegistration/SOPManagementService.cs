/*
 * Sends form-encoded POST requests to a device-management service and wraps each reply in an
 * APIResult marked Success or Error. GetFunctionId looks up a functionId for an application id or
 * component, and SetAndroidDevicePriority posts a functionId to the Android package priority
 * setting. Every request carries an "authorization" form field built by GetAuthHeaderValue from a
 * fresh nonce and a millisecond timestamp. Failures, whether from a non-OK status, an unparsable
 * body or a transport error, come back as Error results instead of being thrown.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using NLog;
using BrareTra.RALNOTEC.RicohRegistration.Models;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Repository;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    class SOPManagementService : BaseService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly string baseUrl;
        private readonly string path;

        /// <summary>
        /// Maps package or component names to priority values, which are held as strings; the
        /// static readonly instance is shared by every instance of the service.
        /// </summary>
        static readonly Dictionary<string, string> DevicePriortityDicitonary = new Dictionary<string, string>()
        {
            { "com.ricoh.companion.pdfviewer", "3"},
            {"jp.ricoh.spap.local.devicefile", "10" }
        };

        /// <summary>
        /// A value containing a dot is sent as key[component] with key[applicationId] left empty;
        /// any other non-null value goes the other way. For example,
        /// "com.ricoh.companion.pdfviewer" fills key[component], while "abc123" fills
        /// key[applicationId]. When the value is null, both fields are sent empty.
        /// </summary>
        public async Task<APIResult<string>> GetFunctionId(string applicationIdOrComponent)
        {
            APIResult<string> Result = new APIResult<string>();

            try
            {
                HttpRequestMessage Request = new HttpRequestMessage(HttpMethod.Post, baseUrl + path + "/functions/arguments");                

                Request.Content = new FormUrlEncodedContent(
                    new[] {
                        new KeyValuePair<string, string>("authorization", GetAuthHeaderValue().ToString()),
                        new KeyValuePair<string, string>("kind", "MFPSDKAPI"),
                        new KeyValuePair<string, string>("resourceUri", "device/applications/install"),
                        new KeyValuePair<string, string>("method", "INSTALL"),
                        new KeyValuePair<string, string>("key[applicationId]", applicationIdOrComponent != null && !applicationIdOrComponent.Contains(".") ? applicationIdOrComponent : ""),
                        new KeyValuePair<string, string>("key[component]", applicationIdOrComponent != null && applicationIdOrComponent.Contains(".") ? applicationIdOrComponent : "")
                    });

                HttpResponseMessage Response = await Http.SendAsync(Request);

                string ResponseContent = await Response.Content.ReadAsStringAsync();

                // The body is parsed before the status is checked, so a body that is not JSON
                // throws here and ends in the catch below, whatever the status code was.
                dynamic Json = JObject.Parse(ResponseContent);

                if (Response.StatusCode == HttpStatusCode.OK)
                {
                    Result.Type = ResultType.Success;
                    Result.Data = (string)Json["functionId"];
                }
                else
                {
                    Result.Type = ResultType.Error;
                    // The service's own "message" text is kept as the inner exception, and Message
                    // holds a fixed text naming the requested id.
                    Result.InnerException = new Exception((string)Json["message"]);
                    Result.Message = $"Cannot get function id for application with id of {applicationIdOrComponent}";
                }
            }
            catch (Exception Ex)
            {
                Result.Type = ResultType.Error;
                Result.InnerException = Ex;
                Result.Message = $"Cannot get function id for application with id of {applicationIdOrComponent}";
            }

            return Result;
        }

        public async Task<APIResult> SetAndroidDevicePriority(string functionId)
        {
            APIResult Result = new APIResult();

            try
            {
                HttpRequestMessage Request = new HttpRequestMessage(HttpMethod.Post, baseUrl + path + "/device/settings/custom/android/package/priority");                

                Request.Content = new FormUrlEncodedContent(new[] { 
                    new KeyValuePair<string, string>("authorization", GetAuthHeaderValue().ToString()),
                    new KeyValuePair<string, string>("functionId", functionId)
                });
                
                HttpResponseMessage Response = await Http.SendAsync(Request);
                string ResponseContent = await Response.Content.ReadAsStringAsync();

                // On success the parsed JSON is not read, but a non-JSON success body still throws
                // here and turns the call into an Error result.
                dynamic Json = JObject.Parse(ResponseContent);

                if (Response.StatusCode == HttpStatusCode.OK)
                {
                    Result.Type = ResultType.Success;
                    Result.Message = $"Successfully set Android device application priority.";
                }
                else
                {
                    Result.Type = ResultType.Error;
                    Result.InnerException = new Exception((string)Json["message"]);
                    Result.Message = $"Cannot set Android application device application priority.";
                }
            }
            catch (Exception Ex)
            {
                Result.Type = ResultType.Error;
                Result.InnerException = Ex;
                Result.Message = $"Cannot set Android application device application priority.";
            }

            return Result;
        }

        /// <summary>
        /// The nonce placed in the header is the same one fed into the hash. ToString yields
        /// "X-ROAPI-V1 ApplicationHash=…,Nonce=…,ApplicationId=", and that whole string is what
        /// both callers send as the form field.
        /// </summary>
        private System.Net.Http.Headers.AuthenticationHeaderValue GetAuthHeaderValue()
        {
            string Nonce = GetNonce();
            // ToUnixTimeMilliseconds counts from the UTC epoch, so the local time zone of Now does
            // not change the value.
            string Time = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();
            string ApplicationHash = NLPRS.POC.AuthenticationHeader.AuthenticationHeaderUtility.CreateApplicationHash("", Nonce, Time);

            return new System.Net.Http.Headers.AuthenticationHeaderValue("X-ROAPI-V1", $"ApplicationHash={ApplicationHash},Nonce={Nonce},ApplicationId=");
        }

        private string GetNonce()
        {
            // A fresh random nonce for every request; the device reads it from the header beside
            // the hash.
            byte[] NonceBytes = new byte[16];
            // A cryptographic generator is created and disposed for each nonce.
            using (var Rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                Rng.GetBytes(NonceBytes);
            // Sixteen bytes encode to 24 Base64 characters, the last two being "==".
            return Convert.ToBase64String(NonceBytes);
        }

        private bool EqualTo(string a, string b)
        {
            // Compares case-insensitively through culture-sensitive ToUpper. Two nulls compare
            // equal, and a null never equals a non-null string.
            return a?.ToUpper() == b?.ToUpper();
        }
    }
}
