using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Properties;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// The device the web glue service reaches, its serial number, and the security part of the
    /// eSF settings.
    /// </summary>
    public partial class WebGlueService : IDisposable
    {
        public WebGlueService(DeviceInformation deviceInformation) : base(deviceInformation)
        {
        }

        /// <summary>
        /// The device's serial number, read in the session.
        /// </summary>
        public async Task<APIResult<string>> GetSerialNumber(SessionCookie sessionCookie)
        {
            try
            {
                using (HttpClient client = HttpConnectionService.GetClient(this.BaseURI, Settings.Default.Timeout))
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, WebGlueResources.SerialNumberPath))
                {
                    request.Headers.Add(sessionCookie.Key, sessionCookie.Value);
                    HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return response.IsSuccessStatusCode
                        ? new APIResult<string>(HttpStatusCode.OK, null, body.Trim())
                        : new APIResult<string>(response.StatusCode, body);
                }
            }
            catch (Exception ex)
            {
                logger.Log(NLog.LogLevel.Error, ex, "Unable to read the serial number");
                return new APIResult<string>(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// The settings' security element names the login application of the device's BrareTra
        /// application as the one that signs users in.
        /// </summary>
        private bool UpdateSecurityGroups(XmlDocument esfsettingsXml)
        {
            XmlElement element = esfsettingsXml.SelectSingleNode("/eSFSettings/security/loginApp") as XmlElement;
            if (element != null)
                element.InnerText = this.BaseURI + Resources.TCPServerURLPath + "/login";

            return true;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The root element of the eSF settings.
        /// </summary>
        [XmlRoot("eSFSettings")]
        public class ESFSettingsRoot
        {
        }
    }
}
