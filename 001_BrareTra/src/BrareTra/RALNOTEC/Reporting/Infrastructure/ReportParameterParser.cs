/*
 * Turns one report-parameter XML element into a typed parameter model. Parse reads the name,
 * prompt, type, visible and localized attributes and parses the type text into
 * ReportParameterKind. It then passes the values to one factory method per kind. Any kind without
 * its own case gets a selectable parameter.
 */
using System;
using System.Xml.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    /// <summary>
    /// Parse is the only non-private member, and every member is static.
    /// </summary>
    public abstract class ReportParameterParser
    {
        #region Static Methods

        internal static Models.ReportParameter Parse(XElement parameterElement)
        {
            string attributeText;
            Models.ReportParameter result;

            // Each lookup overwrites attributeText, so after these calls it holds only the out
            // value of the last lookup.
            string attributeValue = XDocumentHelper.GetAttributeValue(parameterElement, Resources.Report.Constants.ReportParameterNameAttributeName, out attributeText);
            string prompt = XDocumentHelper.GetAttributeValue(parameterElement, Resources.Report.Constants.ReportParameterPromptAttributeName, out attributeText);
            string typeName = XDocumentHelper.GetAttributeValue(parameterElement, Resources.Report.Constants.ReportParameterTypeAttributeName, out attributeText);
            // Enum.Parse is case-sensitive here and throws if the type text is null or names no
            // member, so a bad type attribute aborts the whole parse. A numeric text such as "99"
            // parses even when no member has that value, and it falls to the default case below.
            var parameterType = (ReportParameterKind)Enum.Parse(typeof(ReportParameterKind), typeName);
            var visibleText = XDocumentHelper.GetAttributeValue(parameterElement, Resources.Report.Constants.ReportParameterVisibleAttributeName, out attributeText);
            var localizedText = XDocumentHelper.GetAttributeValue(parameterElement, Resources.Report.Constants.ReportParameterLocalizedAttributeName, out attributeText);

            bool visible;
            // bool.TryParse accepts only "true" or "false" in any letter case, with surrounding
            // whitespace allowed. A missing or different value, such as "yes", leaves the
            // parameter visible.
            if (!bool.TryParse(visibleText, out visible))
            {
                visible = true;
            }

            bool isLocalized;
            // A failed parse sets isLocalized to false, so localization is off unless the
            // attribute parses as true.
            bool.TryParse(localizedText, out isLocalized);

            switch (parameterType)
            {
                case ReportParameterKind.Groups:
                    result = CreateGroupParameter(attributeValue, prompt, visible, isLocalized);
                    break;
                case ReportParameterKind.CompanyName:
                    result = CreateCompanyParameter(attributeValue, prompt, visible, isLocalized);
                    break;
                case ReportParameterKind.Bool:
                    result = CreateBoolParameter(attributeValue, prompt, visible, isLocalized);
                    break;
                case ReportParameterKind.Date:
                    result = CreateDateParameter(attributeValue, prompt, visible, isLocalized);
                    break;
                case ReportParameterKind.DateRange:
                    result = CreateDateRangeParameter(attributeValue, prompt, visible, isLocalized);
                    break;
                case ReportParameterKind.Number:
                    result = CreateNumberParameter(attributeValue, prompt, visible, isLocalized);
                    break;
                case ReportParameterKind.String:
                    result = CreateStringParameter(attributeValue, prompt, visible, isLocalized);
                    break;
                // Any kind not listed above, including an undefined numeric value, produces a
                // ParameterSelectable.
                default:
                    result = CreateSelectableParameter(attributeValue, prompt, visible, isLocalized);
                    break;
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each factory takes object arguments and converts them back. Convert.ToString(object)
        /// turns a null name or prompt into an empty string, and Convert.ToBoolean unboxes the
        /// visibility flag that Parse already resolved. The factories differ only in the model type
        /// they construct.
        /// </summary>
        private static ParameterGroup CreateGroupParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterGroup(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        private static ParameterCompany CreateCompanyParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterCompany(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        private static ParameterBool CreateBoolParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterBool(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        private static ParameterDate CreateDateParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterDate(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        private static ParameterDateRange CreateDateRangeParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterDateRange(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        private static ParameterNumber CreateNumberParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterNumber(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        private static ParameterString CreateStringParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterString(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        private static ParameterSelectable CreateSelectableParameter(object name, object prompt, object visible, bool isLocalized)
        {
            return new ParameterSelectable(Convert.ToString(name), Convert.ToString(prompt), Convert.ToBoolean(visible), isLocalized);
        }

        #endregion
    }
}
