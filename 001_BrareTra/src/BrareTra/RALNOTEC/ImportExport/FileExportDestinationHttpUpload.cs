/*
 * Configures an HTTP upload destination for the shared WebClient upload base. The chosen
 * HttpMethod picks POST or PUT as the request verb, along with the matching error text. Only HTTP
 * and HTTPS addresses pass the base's scheme check.
 */
using System.Collections.Generic;
using System.Net;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileExportDestinationHttpUpload : FileExportDestinationWebClientUpload
    {
        private PAHttpUploadMethod _method;
        public override PAExportDestinationType DestinationType
        {
            get
            {
                return PAExportDestinationType.HttpUpload;
            }
        }

        public PAHttpUploadMethod HttpMethod
        {
            get
            {
                return _method;
            }
            set
            {
                _method = value;
            }
        }

        public override string Method
        {
            get
            {
                // Any value other than Post yields PUT.
                return HttpMethod == PAHttpUploadMethod.Post ? WebRequestMethods.Http.Post : WebRequestMethods.Http.Put;
            }
        }

        public override List<string> ValidSchemes
        {
            get
            {
                // A new list is built on each read, and the base compares schemes ignoring case.
                return new List<string>(new string[] { "HTTP", "HTTPS" });
            }
        }

        protected override string ExceptionMessageFormat
        {
            get
            {
                return HttpMethod == PAHttpUploadMethod.Post ? "Could not submit {0} using Http Post upload" : "Could not submit {0} using Http Put upload";
            }                
        }
    }
}
