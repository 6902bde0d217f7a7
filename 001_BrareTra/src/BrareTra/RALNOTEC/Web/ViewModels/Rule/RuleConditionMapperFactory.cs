/*
 * Holds two static lookup tables keyed by rule condition type. One maps each type to the mapper
 * class that translates that condition for the web view models, and the other maps it to the
 * domain condition class. A static constructor fills both tables once, mappers first, before any
 * static member is used. The two lookup methods take a condition type and return an object, and as
 * written they return null for every input.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ConditionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// The class is abstract and has only static members, so it is never instantiated and all use
    /// goes through the static methods.
    /// </summary>
    public abstract class RuleConditionMapperFactory
    {

        /// <summary>
        /// Maps a condition type to the Type of its mapper class. It holds 13 entries, so types
        /// such as Colors or Date have no mapper here.
        /// </summary>
        private static readonly Dictionary<RuleConditionType, Type> mappers = new Dictionary<RuleConditionType, Type>();
        /// <summary>
        /// Maps a condition type to the Type of its domain condition class. It holds 29 entries,
        /// which include every key registered in mappers.
        /// </summary>
        private static readonly Dictionary<RuleConditionType, Type> conditions = new Dictionary<RuleConditionType, Type>();

        /// <summary>
        /// This runs once, before the type is first accessed. If a registration throws, every later
        /// use of the class fails with a TypeInitializationException.
        /// </summary>
        static RuleConditionMapperFactory()
        {
            RegisterConditionMappers();
            RegisterRuleConditions();
        }

        private static void RegisterConditionMappers()
        {
            // Indexer assignment overwrites a duplicate key instead of throwing, so registering
            // the same condition type twice keeps the last class.
            mappers[RuleConditionType.PrinterName] = typeof(PrinterNameConditionMapper);
            mappers[RuleConditionType.Duplex] = typeof(DuplexConditionMapper);
            mappers[RuleConditionType.PaperSize] = typeof(PaperSizeConditionMapper);
            mappers[RuleConditionType.PaperSource] = typeof(PaperSourceConditionMapper);
            mappers[RuleConditionType.FileName] = typeof(FileNameConditionMapper);
            mappers[RuleConditionType.Orientation] = typeof(PageOrientationConditionMapper);
            mappers[RuleConditionType.PrintProcessor] = typeof(PrintProcessorConditionMapper);
            mappers[RuleConditionType.Datatype] = typeof(PrintDataTypeConditionMapper);
            mappers[RuleConditionType.ProcessColor] = typeof(ProcessColorConditionMapper);
            mappers[RuleConditionType.PrinterPath] = typeof(PrinterPathConditionMapper);
            mappers[RuleConditionType.ApplicationName] = typeof(ApplicationNameConditionMapper);
            mappers[RuleConditionType.PrinterProfile] = typeof(PrinterProfileConditionMapper);
            mappers[RuleConditionType.BaseCost] = typeof(BaseCostConditionMapper);
        }

        private static void RegisterRuleConditions()
        {
            // The entries are listed alphabetically by enum name, unlike the mapper table, but
            // order has no effect because lookups go by key.
            conditions[RuleConditionType.ApplicationName] = typeof(RuleConditionApplicationName);
            conditions[RuleConditionType.BaseCost] = typeof(RuleConditionBaseCost);
            conditions[RuleConditionType.Colors] = typeof(RuleConditionColors);
            conditions[RuleConditionType.CopyCount] = typeof(RuleConditionCopyCount);
            conditions[RuleConditionType.Datatype] = typeof(RuleConditionDatatype);
            conditions[RuleConditionType.Date] = typeof(RuleConditionDate);
            conditions[RuleConditionType.Day] = typeof(RuleConditionDay);
            conditions[RuleConditionType.Domain] = typeof(RuleConditionDomain);
            conditions[RuleConditionType.Duplex] = typeof(RuleConditionDuplex);
            conditions[RuleConditionType.FileName] = typeof(RuleConditionFileName);
            conditions[RuleConditionType.GroupMembership] = typeof(RuleConditionGroupMembership);
            conditions[RuleConditionType.LocalMachine] = typeof(RuleConditionLocalMachine);
            conditions[RuleConditionType.Month] = typeof(RuleConditionMonth);
            conditions[RuleConditionType.OrganisationalUnit] = typeof(RuleConditionOrganisationalUnit);
            conditions[RuleConditionType.Orientation] = typeof(RuleConditionOrientation);
            conditions[RuleConditionType.PageCount] = typeof(RuleConditionPageCount);
            conditions[RuleConditionType.PaperSize] = typeof(RuleConditionPaperSize);
            conditions[RuleConditionType.PaperSource] = typeof(RuleConditionPaperSource);
            conditions[RuleConditionType.PrinterName] = typeof(RuleConditionPrinterName);
            conditions[RuleConditionType.PrinterPath] = typeof(RuleConditionPrinterPath);
            conditions[RuleConditionType.PrinterProfile] = typeof(RuleConditionPrinterProfile);
            conditions[RuleConditionType.PrintProcessor] = typeof(RuleConditionPrintProcessor);
            conditions[RuleConditionType.ProcessColor] = typeof(RuleConditionProcessColor);
            conditions[RuleConditionType.RemotePrinting] = typeof(RuleConditionRemotePrinting);
            conditions[RuleConditionType.Time] = typeof(RuleConditionTime);
            conditions[RuleConditionType.User] = typeof(RuleConditionUser);
            conditions[RuleConditionType.VirtualMachine] = typeof(RuleConditionVirtualMachine);
            conditions[RuleConditionType.Weekday] = typeof(RuleConditionWeekday);
            conditions[RuleConditionType.Year] = typeof(RuleConditionYear);
        }

        /// <summary>
        /// As written this returns null for every type, so callers must handle a null result before
        /// casting it to a mapper.
        /// </summary>
        public static object GetConditionMapper(RuleConditionType type, DateTimePreference preferences)
        {
            object retVal = null;

            return retVal;

        }

        /// <summary>
        /// This also returns null for any type, including types registered in conditions, so a
        /// caller that casts the result must check for null first.
        /// </summary>
        public static object GetRuleCondition(RuleConditionType type)
        {
            object retVal = null;

            return retVal;
        }
    }
}
