using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A report created by Sys Admin
    /// </summary>
    public partial class CannedReport:IModelValidate
    {
        /// <summary>
        /// Get or set indexing ID for database
        /// </summary>
        public int ReportId { get; set; }

        /// <summary>
        /// Display name of report in UI
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Numerical sort index
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// All selected parameters encoded in XML. Parameters themselves implement IXmlSerializable so that their type-specific properties can be
        /// saved as well. When a CannedReport is loaded, the ParametersBlob will be mapped into Parameters list.
        /// </summary>
        internal string ParametersBlob { get; set; }

        /// <summary>
        /// Packed parameter blob
        /// </summary>
        public List<ReportParameter> Parameters { get; set; }

        /// <summary>
        /// Resource ID of the template in assembly containing global resource
        /// </summary>
        public string ReportTemplateResourceName { get; set; }

        /// <summary>
        /// Does this canned report for a specific template have to be reviewed by user before running?
        /// </summary>
        public bool MustReviewBeforeRun { get; set; }

        /// <summary>
        /// Name of report template -- used for debugging and other reference
        /// </summary>
        public string ReportTemplateName { get; set; }

        /// <summary>
        /// FK id of container report to which this report belongs. If this is 0, the report is standalone.
        /// </summary>
        public int ContainerId { get; set; }

        /// <summary>
        /// Validate object instance-level properties.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Always reports OK. No field is checked, so a report with no name or no parameters
            // still passes.
            return new ValidateResult();
        }

        /// <summary>
        /// One-time packaging of Parameters list to a serialized blob of all parameters, including the intrinsic type of parameter in the blob so that
        /// deserializer can create the proper types.
        /// </summary>
        public void PackAdditionalProperties()
        {
            // Rewrites ParametersBlob from the current Parameters list. Call this after changing
            // Parameters, or the stored blob will be out of date.
            using (StringWriter sw = new StringWriter())
            {
                // The serializer is built for List<ReportParameter>, so UnpackAdditionalProperties
                // must use this same type to read the blob back.
                XmlSerializer xmlSer = new XmlSerializer(typeof(List<ReportParameter>));
                xmlSer.Serialize(sw, Parameters);
                ParametersBlob = sw.ToString();
            }
        }


        /// <summary>
        /// Deserialize ParametersBlob to Parameters
        /// </summary>
        public void UnpackAdditionalProperties()
        {
            // An empty or whitespace-only blob leaves Parameters as it was, which may be null.
            if (!String.IsNullOrWhiteSpace(ParametersBlob))
            {
                List<ReportParameter> pList;
                using (StringReader stringReader = new StringReader(ParametersBlob))
                {
                    // DTDs are prohibited and there is no resolver. A blob that contains a DTD
                    // throws instead of loading, and no external resource is fetched while
                    // reading.
                    XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                    XmlSerializer xmlSer = new XmlSerializer(typeof(List<ReportParameter>));
                    pList = (List<ReportParameter>)xmlSer.Deserialize(xmlReader);
                }
                // A null result keeps the existing Parameters rather than clearing them.
                if (pList != null)
                {
                    Parameters = pList;
                }
            }
        }
    }
}
