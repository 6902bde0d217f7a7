/*
 * Plain data classes whose lower-case property names mirror JSON reply fields for print jobs,
 * printer lists, registration and simple results, so Newtonsoft.Json can fill them by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    class GoogleCloudPrintJob
    {
        public string id { get; set;}
        public string ownerId { get; set;}
        public string title { get; set;}
        public string status { get; set;}
        public string fileUrl { get; set;}
        public string rasterUrl { get; set;}
        public string ticketUrl { get; set; }
        public int numberOfPages { get; set;} 
        /// <summary>
        /// Unsigned 64-bit, so it cannot hold a negative value.
        /// </summary>
        public ulong updateTime { get; set; }
    }

    class GoogleCloudPrintListResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
        public List<GoogleCloudPrinter> printers { get; set; }
    }


    /// <summary>
    /// Alongside success and message, carries the tokens and URLs returned during registration,
    /// plus any printers listed.
    /// </summary>
    class GoogleCloudPrintRegisterResponse
    {
        public bool success { get; set; }
        public string xsrf_token { get; set; }
        public string registration_token { get; set; }
        public int token_duration { get; set; }
        public string invite_url { get; set; }
        public string complete_invite_url { get; set; }
        public string invite_page_url { get; set; }
        public string polling_url { get; set; }
        public string automated_invite_url { get; set; }
        public string message { get; set; }
        public List<GoogleCloudPrinter> printers { get; set; }
    }

    /// <summary>
    /// Only the success flag and message, for replies that carry nothing else.
    /// </summary>
    class GoogleCloudPrintSimpleResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
    }

    class GoogleCredentials
    {
        /// <summary>
        /// Get-only auto-properties, settable only by an initializer or a constructor of this
        /// class.
        /// </summary>
        public string ClientId { get; }
        public string ClientSecret { get; }
    }
}
