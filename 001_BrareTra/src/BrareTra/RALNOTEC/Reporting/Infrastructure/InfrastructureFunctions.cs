using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;
using System.Xml.Linq;
using BrareTra.RALNOTEC.Utilities.Helpers;
using BrareTra.RALNOTEC.Utilities;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    public abstract class InfrastructureFunctions
    {
        /// <summary>
        /// This function builds a canned report parameter object from an xml element. The xml should be in
        /// unescaped format
        /// </summary>
        internal static ReportParameter Parse(XElement parameterElement)
        {

            ReportParameter result = null;

            // we take the xml parameter element and determine what it
            // should be from its IsHidden and CannedType attributes 
            // and put them in the model
            int cannedTypeIndex = Int32.Parse(parameterElement.Attribute(ReportingEngineConstants.CannedParameterTypeAttribute).Value);

            // The cast never checks that the value is defined, so unknown numbers reach the switch
            // unchanged.
            CannedParameterType cannedType = (CannedParameterType)cannedTypeIndex;

            switch (cannedType)
            {
                case CannedParameterType.ReportTitle:
                    result = new TextParameter(parameterElement, cannedType);
                    break;
                case CannedParameterType.ReportingPeriod:
                    result = new DateRangeParameter(parameterElement, cannedType);
                    break;


            }

            // Returns null for any type other than ReportTitle or ReportingPeriod, so callers must
            // handle null.
            return result;
        }
    }
}
