using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using NLog;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    partial class DeviceManagementService
    {
        /// <summary>
        /// Creates a session in the device context
        /// </summary>
        public async Task<APIResult<string>> CreateSession()
        {
            // The result is filled in one of three ways: Data when an id is parsed, a Conflict
            // error when reading or parsing the body throws, or BadRequest errors for a
            // non-success status.
            var result = new APIResult<string>();
            // POST https://IPADDRESS/dvm/dvmagent/DvmWifiConnectionService.svc/polling/createsession?mode={Operation Mode} HTTP/1.1
            // The actually request format: <Mode xmlns="http://schemas.datacontract.org/2004/07/RICOH.DCM.Deployment.ServiceManager.DynamicService" xmlns:d1p1="http://schemas.microsoft.com/2003/10/Serialization/">SDKJ-R2017</Mode>
            var url = $"{_protocol}://{_ipAddress}{Path}/createsession";
            var req = new HttpRequestMessage(HttpMethod.Post, url);
            // The operation mode travels inside this XML body, sent as UTF-8 with the MimeType.xml
            // content type, so the URL above carries no mode query parameter.
            req.Content = new StringContent(_createSessionContent,          Encoding.UTF8, MimeType.xml);
            // The response is disposed when this block ends, so its body has to be read inside it.
            using (HttpResponseMessage res = await client.SendAsync(req))
            {
                if (res.IsSuccessStatusCode)
                {
                    // Only reading the body, parsing it and extracting the id are guarded; an
                    // exception thrown by SendAsync itself is not caught here and reaches the
                    // caller.
                    try
                    {
                        XDocument xdoc = XDocument.Parse(await res.Content.ReadAsStringAsync());
                        var sessionId  = _GetSessionId(xdoc);
                        // A null id leaves Data unassigned and adds no error, so the caller then
                        // sees neither a session id nor an error.
                        if (sessionId != null)
                        {
                          result.Data = sessionId;
                          Logger.Info("createsession for {0} succeeded:{1}", _ipAddress, sessionId);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("createsession failed:{0} {1}",_ipAddress, ex.Message);
                        // Body and parse failures are recorded as Conflict, which keeps them apart
                        // from HTTP status failures, which use BadRequest.
                        result.AddError(ValidationErrorType.Conflict, $"*** Error: Unable to create session. {ex.Message}");
                    }
                }
                else
                {
                Logger.Error("createsession failed:{0} {1}", _ipAddress, res.ReasonPhrase);
                // The generic error is always added first, and 404 and 400 each add a second, more
                // specific message, so a 404 yields two errors while a 500 yields one.
                result.AddError(ValidationErrorType.BadRequest,$"*** Error communicating with the device to create session. {res.ReasonPhrase}");
                  if(res.StatusCode==HttpStatusCode.NotFound)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 404 Error message. Please check the device.");
                  if (res.StatusCode == HttpStatusCode.BadRequest)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 400 Error message. Please make sure device firmware version matching.");
                }
            }
            return result;
        }
        /// <summary>
        /// Destroys active session
        /// </summary>
        public async Task<APIResult> DestroySession(string sessionId)
        {
            var result = new APIResult();
            // POST https://IPADDRESS/dvm/dvmagent/DvmWifiConnectionService.svc/polling/destroysession?sessId={Session ID} HTTP/1.1
            
            var url = $"{_protocol}://{_ipAddress}{Path}/destroysession?sessId={sessionId}";
            // No body and no session header are sent, so unlike the lock and reboot calls, the id
            // reaches the device only through the query string.
            var req = new HttpRequestMessage(HttpMethod.Post, url);
            using (HttpResponseMessage res = await client.SendAsync(req))
            {
                if (res.IsSuccessStatusCode)
                {
                    // Unlike in CreateSession, this parse is not inside a try/catch, so a success
                    // body that is not XML throws an XmlException to the caller.
                    XDocument xdoc = XDocument.Parse(await res.Content.ReadAsStringAsync());
                    // _IsSucceeded only decides whether success is logged; when it returns false,
                    // no error is added, so the returned APIResult looks the same as on success.
                    if (_IsSucceeded(xdoc))
                        Logger.Info("destroysession for {0} succeeded", _ipAddress);
                }
                else
                {
                  Logger.Error("destroysession for {0} failed", _ipAddress);
                  result.AddError(ValidationErrorType.BadRequest, $"*** Error communicating with the device to destroy session. {res.ReasonPhrase}");
                  if (res.StatusCode == HttpStatusCode.NotFound)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 404 Error message. Please check the device.");
                  if (res.StatusCode == HttpStatusCode.BadRequest)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 400 Error message. Please make sure device firmware version matching.");
                }
            }
            return result;
        }
        /// <summary>
        /// Attempts to lock the device, and thus physically disable the panel.
        /// </summary>
        public async Task<APIResult> LockDevice(string sessionId)
        {
            var result = new APIResult();
            // DvmJType carries the integer value of DeviceType.PXP, and lockFlag=true requests the
            // lock; UnlockDevice calls this same endpoint with lockFlag=false.
            var url    = $"{_protocol}://{_ipAddress}{Path}/setpanellock?sessId={sessionId}&DvmJType={(int)DeviceType.PXP}&lockFlag=true";
            var req    = new HttpRequestMessage(HttpMethod.Post, url);
            // The session id is sent twice, once in the query string and once in the SessIDHeder
            // request header.
            req.Headers.Add(SessIDHeder, sessionId);
            using (HttpResponseMessage res = await client.SendAsync(req))
            {
                if (res.IsSuccessStatusCode)
                {
                    XDocument xdoc = XDocument.Parse(await res.Content.ReadAsStringAsync());
                    // As in DestroySession, a false reply only skips the log line, and an
                    // exception from parsing propagates uncaught.
                    if (_IsSucceeded(xdoc))
                        Logger.Info("LockDevice for {0} succeeded", _ipAddress);
                }
                else
                {
                Logger.Error("LockDevice for {0} failed. Reason:{1}", _ipAddress, res.ReasonPhrase);
                result.AddError(ValidationErrorType.BadRequest, $"*** Error communicating with the device for lock. {res.ReasonPhrase}");
                if (res.StatusCode == HttpStatusCode.NotFound)
                  result.AddError(ValidationErrorType.BadRequest, $"*** 404 Error message. Please check the device.");
                if (res.StatusCode == HttpStatusCode.BadRequest)
                  result.AddError(ValidationErrorType.BadRequest, $"*** 400 Error message. Please make sure device firmware version matching.");
              }
            }
            return result;
        }
        /// <summary>
        /// Attempts to unlock the device, and thus physically enable the panel.
        /// </summary>
        public async Task<APIResult> UnlockDevice(string sessionId)
        {
            var result = new APIResult();
            // This is identical to LockDevice except for lockFlag=false, so any change to the URL
            // shape must be made in both methods.
            var url    = $"{_protocol}://{_ipAddress}{Path}/setpanellock?sessId={sessionId}&DvmJType={(int)DeviceType.PXP}&lockFlag=false";
            var req    = new HttpRequestMessage(HttpMethod.Post, url);
            req.Headers.Add(SessIDHeder, sessionId);
            using (HttpResponseMessage res = await client.SendAsync(req))
            {
                if (res.IsSuccessStatusCode)
                {
                    XDocument xdoc = XDocument.Parse(await res.Content.ReadAsStringAsync());
                    if (_IsSucceeded(xdoc))
                        Logger.Info("UnlockDevice for {0} succeeded", _ipAddress);
                }
                else
                { 
                 Logger.Error("UnlockDevice for {0} failed. Reason:{1}", _ipAddress,res.ReasonPhrase);
                  result.AddError(ValidationErrorType.BadRequest, $"*** Error communicating with the device for unlock. {res.ReasonPhrase}");
                  if (res.StatusCode == HttpStatusCode.NotFound)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 404 Error message. Please check the device.");
                  if (res.StatusCode == HttpStatusCode.BadRequest)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 400 Error message. Please make sure device firmware version matching.");
                }
            }
            return result;
        }

        /// <summary>
        /// Asks the device to reboot its panel through the rebootpanel endpoint, sending the
        /// session id in both the query and the header; responses are handled the same way as in
        /// LockDevice.
        /// </summary>
        public async Task<APIResult> RebootPanel(string sessionId)
        {
            var result = new APIResult();
            var url = $"{_protocol}://{_ipAddress}{Path}/rebootpanel?sessId={sessionId}";
            var req = new HttpRequestMessage(HttpMethod.Post, url);
            req.Headers.Add(SessIDHeder, sessionId);
            using (HttpResponseMessage res = await client.SendAsync(req))
            {
                if (res.IsSuccessStatusCode)
                {
                    XDocument xdoc = XDocument.Parse(await res.Content.ReadAsStringAsync());
                    if (_IsSucceeded(xdoc))
                        Logger.Info("Reboot for {0} succeeded", _ipAddress);
                }
                else
                {
                  Logger.Error("Reboot for {0} failed:{1}", _ipAddress, res.ReasonPhrase);
                  // The generic message here names the reboot rather than communication, but the
                  // 404 and 400 follow-up messages are the same as in the other methods.
                  result.AddError(ValidationErrorType.BadRequest, $"*** Error rebooting device. {res.ReasonPhrase}");
                  if (res.StatusCode == HttpStatusCode.NotFound)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 404 Error message. Please check the device.");
                  if (res.StatusCode == HttpStatusCode.BadRequest)
                    result.AddError(ValidationErrorType.BadRequest, $"*** 400 Error message. Please make sure device firmware version matching.");
                }
            }
            return result;
        }
    }
}
