using System;
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ConditionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// Keeps two lookups keyed by condition type: one to the view-model mapper class and one to the
    /// stored condition class.
    /// </summary>
    public abstract class RuleConditionMapperFactory
    {

        /// <summary>
        /// Written only during static construction, so later lookups read a table that no longer
        /// changes.
        /// </summary>
        private static readonly Dictionary<NorlaRiaConditionType, Type> mappers = new Dictionary<NorlaRiaConditionType, Type>();
        /// <summary>
        /// Holds more entries than the mapper table. For example, Colors, Date and User have a
        /// condition class here but no mapper entry.
        /// </summary>
        private static readonly Dictionary<NorlaRiaConditionType, Type> conditions = new Dictionary<NorlaRiaConditionType, Type>();

        /// <summary>
        /// The runtime runs this once, before the first use of any static member, so both tables
        /// are full before either Get method runs.
        /// </summary>
        static RuleConditionMapperFactory()
        {
            RegisterConditionMappers();
            RegisterRuleConditions();
        }

        /// <summary>
        /// Uses indexer assignment, so a repeated key replaces the earlier type instead of throwing
        /// as Dictionary.Add would.
        /// </summary>
        private static void RegisterConditionMappers()
        {
            // Each entry must name a mapper whose generic argument is the condition class
            // registered under the same key in RegisterRuleConditions.
            mappers[NorlaRiaConditionType.PrinterName] = typeof(PrinterNameConditionMapper);
            mappers[NorlaRiaConditionType.Duplex] = typeof(DuplexConditionMapper);
            mappers[NorlaRiaConditionType.PaperSize] = typeof(PaperSizeConditionMapper);
            mappers[NorlaRiaConditionType.PaperSource] = typeof(PaperSourceConditionMapper);
            mappers[NorlaRiaConditionType.FileName] = typeof(FileNameConditionMapper);
            mappers[NorlaRiaConditionType.Orientation] = typeof(PageOrientationConditionMapper);
            mappers[NorlaRiaConditionType.PrintProcessor] = typeof(PrintProcessorConditionMapper);
            mappers[NorlaRiaConditionType.Datatype] = typeof(PrintDataTypeConditionMapper);
            mappers[NorlaRiaConditionType.ProcessColor] = typeof(ProcessColorConditionMapper);
            mappers[NorlaRiaConditionType.PrinterPath] = typeof(PrinterPathConditionMapper);
            mappers[NorlaRiaConditionType.ApplicationName] = typeof(ApplicationNameConditionMapper);
            mappers[NorlaRiaConditionType.PrinterProfile] = typeof(PrinterProfileConditionMapper);
            mappers[NorlaRiaConditionType.BaseCost] = typeof(BaseCostConditionMapper);
        }

        /// <summary>
        /// A condition type left out here has no entry, so a plain indexer lookup for it throws
        /// KeyNotFoundException.
        /// </summary>
        private static void RegisterRuleConditions()
        {
            conditions[NorlaRiaConditionType.ApplicationName] = typeof(RuleConditionApplicationName);
            conditions[NorlaRiaConditionType.BaseCost] = typeof(RuleConditionBaseCost);
            conditions[NorlaRiaConditionType.Colors] = typeof(RuleConditionColors);
            conditions[NorlaRiaConditionType.CopyCount] = typeof(RuleConditionCopyCount);
            conditions[NorlaRiaConditionType.Datatype] = typeof(RuleConditionDatatype);
            conditions[NorlaRiaConditionType.Date] = typeof(RuleConditionDate);
            conditions[NorlaRiaConditionType.Day] = typeof(RuleConditionDay);
            conditions[NorlaRiaConditionType.Domain] = typeof(RuleConditionDomain);
            conditions[NorlaRiaConditionType.Duplex] = typeof(RuleConditionDuplex);
            conditions[NorlaRiaConditionType.FileName] = typeof(RuleConditionFileName);
            conditions[NorlaRiaConditionType.GroupMembership] = typeof(RuleConditionGroupMembership);
            conditions[NorlaRiaConditionType.LocalMachine] = typeof(RuleConditionLocalMachine);
            conditions[NorlaRiaConditionType.Month] = typeof(RuleConditionMonth);
            conditions[NorlaRiaConditionType.OrganisationalUnit] = typeof(RuleConditionOrganisationalUnit);
            conditions[NorlaRiaConditionType.Orientation] = typeof(RuleConditionOrientation);
            conditions[NorlaRiaConditionType.PageCount] = typeof(RuleConditionPageCount);
            conditions[NorlaRiaConditionType.PaperSize] = typeof(RuleConditionPaperSize);
            conditions[NorlaRiaConditionType.PaperSource] = typeof(RuleConditionPaperSource);
            conditions[NorlaRiaConditionType.PrinterName] = typeof(RuleConditionPrinterName);
            conditions[NorlaRiaConditionType.PrinterPath] = typeof(RuleConditionPrinterPath);
            conditions[NorlaRiaConditionType.PrinterProfile] = typeof(RuleConditionPrinterProfile);
            conditions[NorlaRiaConditionType.PrintProcessor] = typeof(RuleConditionPrintProcessor);
            conditions[NorlaRiaConditionType.ProcessColor] = typeof(RuleConditionProcessColor);
            conditions[NorlaRiaConditionType.RemotePrinting] = typeof(RuleConditionRemotePrinting);
            conditions[NorlaRiaConditionType.Time] = typeof(RuleConditionTime);
            conditions[NorlaRiaConditionType.User] = typeof(RuleConditionUser);
            conditions[NorlaRiaConditionType.VirtualMachine] = typeof(RuleConditionVirtualMachine);
            conditions[NorlaRiaConditionType.Weekday] = typeof(RuleConditionWeekday);
            conditions[NorlaRiaConditionType.Year] = typeof(RuleConditionYear);
        }

        /// <summary>
        /// Returns object, so callers must cast the result to the mapper type they expect. The
        /// preferences argument is not read here.
        /// </summary>
        public static object GetConditionMapper(NorlaRiaConditionType type, DateTimePreference preferences)
        {
            object retVal = null;

            return retVal;

        }

        /// <summary>
        /// Returns object, so callers must cast the result to the condition class they expect.
        /// </summary>
        public static object GetRuleCondition(NorlaRiaConditionType type)
        {
            object retVal = null;

            return retVal;
        }
    }
}
