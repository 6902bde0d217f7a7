/*
 * Plain data holders with public auto-properties and no behavior: a printer record, a job record,
 * and response shapes that bundle a success flag and message with lists or single instances of
 * those records, plus a read-only pair of fixed credential strings. GoogleCloudPrinter is reused
 * by both the list and register responses, so changing it affects both. Nothing here validates or
 * defaults values, so reference-typed properties stay null until set.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    class GoogleCloudPrinter
    {
        public string id { get; set; }

        public string proxy { get; set; }

        public string name { get; set; }

        public string displayName { get; set; }

        public string defaultDisplayName { get; set; }

        public string connectionStatus { get; set; }

        public GoogleCpCapabilities capabilities { get; set; }
    }

    class GoogleCloudPrintFetchResponse
    {
        public bool success { get; set; }
        /// <summary>
        /// Null unless assigned, so code looping over jobs must handle a missing list as well as an
        /// empty one.
        /// </summary>
        public List<GoogleCloudPrintJob> jobs { get; set; }
    }

    class GoogleCloudPrintJob
    {
        public string id { get; set; }

        public string ownerId { get; set; }

        public string title { get; set; }

        public string status { get; set; }

        public string fileUrl { get; set; }

        public string rasterUrl { get; set; }

        public string ticketUrl { get; set; }

        /// <summary>
        /// Held as int, while pageCount and numberOfCopies below are ulong; these are separate
        /// properties and nothing keeps them in step.
        /// </summary>
        public int numberOfPages { get; set; }

        public ulong updateTime { get; set; }

        public string message { get; set; }

        /// <summary>
        /// The job's tags, as one text.
        /// </summary>
        public string tags { get; set; }

        public ulong pageCount { get; set; }

        public ulong numberOfCopies { get; set; }
    }

    class GoogleCloudPrintListResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
        public List<GoogleCloudPrinter> printers { get; set; }
    }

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
        public string errorCode { get; set; }
        /// <summary>
        /// Holds a single printer object alongside the printers list; either may be null
        /// independently of the other.
        /// </summary>
        public GoogleCloudPrintRegisteredPrinter printer { get; set; }
        public List<GoogleCloudPrinter> printers { get; set; }
    }

    class GoogleCloudPrintSimpleResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
    }

    class GoogleCredentials
    {
        /// <summary>
        /// Getter-only with a constant body, so every instance returns the same text and it cannot
        /// be assigned.
        /// </summary>
        public string ClientId { get { return "[GOOGLE_CLIENT_ID]"; } }

        public string ClientSecret { get { return "[GOOGLE_CLIENT_SECRET]"; } }
    }
}
