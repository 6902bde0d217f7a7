/*
 * Content negotiator that ignores the request's Accept header and answers every request with the
 * first JSON formatter in the list, labelled application/json; it returns null when the list has
 * no JSON formatter.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Web;

namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    public class JsonOnlyNegotiator : IContentNegotiator
    {
        /// <summary>
        /// This will override the default negotiation outcome and enforce a JSON response
        /// </summary>
        public ContentNegotiationResult Negotiate(Type type, HttpRequestMessage request, IEnumerable<MediaTypeFormatter> formatters)
        {
            var jsonMediaType = new MediaTypeHeaderValue("application/json");
            foreach (var formatter in formatters)
            {
                if (formatter is JsonMediaTypeFormatter)
                {
                    return new ContentNegotiationResult(formatter, jsonMediaType);
                }
            }

            // Web API reads null as no usable formatter for the response.
            return null;
        }

    }
}
