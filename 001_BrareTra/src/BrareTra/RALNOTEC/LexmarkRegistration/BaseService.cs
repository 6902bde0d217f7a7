using System;
using System.Net.Http;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// Base of the services that reach one Lexmark device: the device's base address (http, its
    /// address or host name with an optional port).
    /// </summary>
    public abstract class BaseService
    {
        protected BaseService(DeviceInformation deviceInformation)
        {
            DeviceInformation = deviceInformation;
            BaseURI = "http://" + deviceInformation.IP + "/";
        }

        public DeviceInformation DeviceInformation { get; }

        public string BaseURI { get; }
    }

    /// <summary>
    /// The HTTP clients the device services call with.
    /// </summary>
    public static class HttpConnectionService
    {
        /// <summary>
        /// A client for the address, waiting at most timeout seconds for an answer.
        /// </summary>
        public static HttpClient GetClient(string baseUrl, int timeout)
        {
            return new HttpClient { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromSeconds(timeout) };
        }
    }
}
